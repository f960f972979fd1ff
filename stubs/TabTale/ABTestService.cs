// Stand-in for the publisher SDK's A/B test: the group, "A" or "B", that the SDK puts the player in. Here the
// setting GAME_AB_GROUP gives it (B when it is "B"; A when unset or anything else).
using System;

namespace TabTale
{
    public static class ABTestService
    {
        public static string Group => Environment.GetEnvironmentVariable("GAME_AB_GROUP") == "B" ? "B" : "A";
    }
}
