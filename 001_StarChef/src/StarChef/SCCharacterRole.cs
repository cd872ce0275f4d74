/*
 * Character roles 1 to 12 with None at 0; Customer, Kid and Outsider sit among the staff roles.
 */
namespace StarChef
{
    public enum SCCharacterRole
    {
        None = 0,
        Customer = 1,
        Chef = 2,
        Cleaner = 3,
        Waiter = 4,
        Gardener = 5,
        Kid = 6,
        Outsider = 7,
        LineCook = 8,
        Singer = 9,
        BarTender = 10,
        DeliveryBoy = 11,
        Caterer = 12
    }
}
