/*
 * Reuses the out-of-currency dialog unchanged and adds no members.
 */
using UnityEngine;
namespace StarChef
{
public class OutOfGoodiesDialog : OutOfCurrencyDialog {
}
}
