/*
 * Map signals: one for a role change carrying a GameRoleID, plus two that carry no data.
 */
using ZenmeNia;
using strange.extensions.signal.impl;

namespace Game
{
    public class GameMapChangeMainRoleSignal : Signal<GameRoleID>
    {
    }

    public class GameMapCreateCouponSignal : Signal
    {
    }

    public class AddFunsSignal : Signal
    {
    }
}
