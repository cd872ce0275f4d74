/*
 * Customer looks numbered 1 to 10, with None at 0.
 */
namespace StarChef
{
    public enum SCCustomerSubTypes
    {
        eSCCustomerTypeNone = 0,
        eSCCustomerTypeFemaleWhite = 1,
        eSCCustomerTypeMaleWhite = 2,
        eSCCustomerTypeGirlWhite = 3,
        eSCCustomerTypeBoyWhite = 4,
        eSCCustomerTypeFemaleBlack = 5,
        eSCCustomerTypeMaleBlack = 6,
        eSCCustomerTypeGirlBlack = 7,
        eSCCustomerTypeBoyBlack = 8,
        eSCCustomerTypeMaleChinees = 9,
        eSCCustomerTypeFemaleChinees = 10,
        /// <summary>
        /// Count is 11, one past the last look, so the valid looks run from 1 to Count - 1, that is
        /// 1 to 10.
        /// </summary>
        eSCCustomerTypeCount = 11
    }
}
