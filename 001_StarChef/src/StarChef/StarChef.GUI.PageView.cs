/*
 * Enumerates a menu view's page positions: front, left, right and empty.
 */
namespace StarChef {
	public enum eMenuViewPageType {
		eFrontPage = 0,
		eLeftPage = 1,
		eRightPage = 2,
		eEmptyPage = 3
	}
}
