/*
 * Lists choices for the action log limit, each valued at its count, with -1 for Unlimited.
 */
namespace Cysaren.ServerSentinel.GUI.controls
{
    public enum ActionLogLimit
    {
        Unlimited = -1,
        Ten = 10,
        Fifty = 50,
        Hundred = 100,
        FiveHundred = 500,
        Thousand = 1000,
        FiveThousand = 5000,
        TenThousand = 10000
    }
}
