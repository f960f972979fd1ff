/*
 * GetABType turns every lock type into Non in the B version and otherwise returns it unchanged.
 */
namespace Game
{
    public static class TallenorLockTypeExtension
    {
        public static ZenmeNia.TallenorLockType GetABType(this ZenmeNia.TallenorLockType type)
        {
            if (GameGlobalData.IsBVersion)
            {
                return ZenmeNia.TallenorLockType.Non;
            }
            return type;
        }
    }
}
