/*
 * Drives the hair salon through scripted input and checks what it leaves on the current role. Most
 * tests walk from the map into the salon, then work the three foam spots with each tool in turn:
 * shampoo, shower, and the dryer twice. They then check the panels, the progress fill, the dressed
 * hair item and its texture. xUnit builds a new instance for each test, so the constructor and
 * Dispose turn the full-version purchase on before every test and off after it.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
    /// <summary>The salon opens only with the full version, which each test buys through the store stand-in's test call.</summary>
    public class SalonTests : System.IDisposable
    {
        public SalonTests() { TabTale.StoreService.SetPurchasedForTest("FullVersion", true); }
        public void Dispose() { TabTale.StoreService.SetPurchasedForTest("FullVersion", false); }

        /// <summary>
        /// Sorted by index so that array positions match WaterItem1 to WaterItem3, as in the
        /// expected { false, false, true } below.
        /// </summary>
        static HairsalonWaterItem[] Spots => Object.FindObjectsOfType<HairsalonWaterItem>().OrderBy(w => w.index).ToArray();
        static UnityEngine.UI.Image Fill => Play.Find<UnityEngine.UI.Image>("ProcessBar/Fill");

        /// <summary>
        /// The route runs from the map to the salon: scroll the map, tap the salon, then wait for
        /// the scene to load.
        /// </summary>
        static Play Salon() => new Play(Play.FirstFlowDone).Do("wait 4", "drag map_contest -900 0", "wait 3", "tap map_hairsalon", "wait 6");

        /// <summary>Works each foam spot with the tool, twice, as the step needs.</summary>
        static Play Work(Play play, string tool)
        {
            // Three spots with two drags each gives six drags per step, then a three-second wait
            // so the next panel can appear.
            for (int i = 1; i <= 3; i++)
                for (int n = 0; n < 2; n++) play.Do($"drag {tool} to WaterItem{i}", "wait 0.3");
            return play.Do("wait 3");
        }

        [Fact]
        public void ShampooShowerAndDryerEachCompleteOnTheirSpotsAndOpenStyling()
        {
            // Two shampoo drags on spot 3 alone must put foam on that spot only.
            Play play = Salon().Do("drag Shampoo to WaterItem3", "wait 0.3", "drag Shampoo to WaterItem3");
            Assert.Equal(new[] { false, false, true }, Spots.Select(s => s.hasShowPao));

            Work(play, "Shampoo");
            Assert.True(Play.Find("ShowerPanel").activeSelf);
            Work(play, "Shower");
            Assert.All(Spots, s => Assert.NotNull(Play.Find($"WaterItem{s.index}/Drops/drop_water")));
            Assert.All(Spots, s => Assert.Equal(1f, s.m_water.color.a, 2));
            Assert.True(Play.Find("DryerPanel").activeSelf);
            // The dryer step is worked twice, twelve drags in all, before the drops on the spots
            // are expected to be gone.
            for (int i = 0; i < 2; i++) Work(play, "Dryer");
            play.Do("wait 2");
            Assert.False(Play.Find("WaterItem1/Drops").activeSelf);
            // A local x of 0 means the styling panel has slid into view.
            Assert.Equal(0f, Play.Find("StylingPanel").transform.localPosition.x, 1);
            // After the washing steps the fill sits near the middle; the styling test later
            // expects it to reach 1.
            Assert.InRange(Fill.fillAmount, 0.55f, 0.65f);

            play.Do("click Back", "wait 4");
            TallenorRoleEntity role = TallenorRoot.GetInstance<TallenorRoleControl>().CurRole;
            Assert.True(role.Dress.ItemIsDressed("girl_hair_001_001"));
            // Leaving before styling keeps the first hair dressed but does not mark it as saved.
            Assert.False(HairSalonRoleControl.IsSavedHair(role));
        }

        [Fact]
        public void StylingDressesAndPaintsTheHairAndTheLookIsKeptOnLeaving()
        {
            Play play = Salon();
            foreach (string tool in new[] { "Shampoo", "Shower", "Dryer", "Dryer" }) Work(play, tool);
            play.Do("wait 2", "click hair_3", "wait 1");
            TallenorRoleEntity role = TallenorRoot.GetInstance<TallenorRoleControl>().CurRole;
            Assert.True(role.Dress.ItemIsDressed("girl_hair_003_001"));

            // The yaw is read before the RotateArea drag so that a change proves the role turned.
            float yaw = role.transform.eulerAngles.y;
            play.Do("drag RotateArea 40 0", "click HairColor", "wait 1", "click color_2", "wait 1", "drag hair_mesh 30 10", "wait 12");
            Assert.NotEqual(yaw, role.transform.eulerAngles.y, 1);
            Texture2D hair = (Texture2D)role.Dress.GetDressItem("girl_hair_003_001").ItemRenderers[0].material.GetTexture("_MainTex");
            // At least one pixel with nonzero alpha is taken as proof that the colour stroke
            // painted the texture.
            Assert.Contains(hair.GetPixels(), c => c.a > 0f);
            Assert.Equal(1f, Fill.fillAmount, 3);

            play.Do("wait 6", "click Back", "wait 4");
            Assert.Equal("Map", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.True(role.Dress.ItemIsDressed("girl_hair_003_001"));
            Assert.Contains(GameGLDStylingStateType.HairStyle, TallenorRoot.GetInstance<GameGLDControl>().StateUnit.GetChangedStylingStateTypes());
            Assert.True(HairSalonRoleControl.IsSavedHair(role));

            // The test goes on to a different scene to check that the painted texture is still on
            // the hair there.
            play.Do("wait 4", "drag map_hairsalon 1100 0", "wait 3", "tap map_blingme", "wait 5");
            Assert.Equal("Dressup_Accessory", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            hair = (Texture2D)role.Dress.GetDressItem("girl_hair_003_001").ItemRenderers[0].material.GetTexture("_MainTex");
            Assert.Contains(hair.GetPixels(), c => c.a > 0f);
        }

        [Fact]
        public void TheHairToolDressesAndDyesARoleByShapeAndColour()
        {
            new Play(Play.FirstFlowDone).Do("wait 4");
            TallenorRoleEntity role = TallenorRoot.GetInstance<TallenorRoleControl>().GetOrCreateMainRole("tallenor", "Other", false);
            // In this call, 2 picks girl_hair_002_001, and the test then expects every pixel of
            // its texture to be opaque to some degree.
            HairPaintTool.SetHair(role, 2, 3);
            Assert.True(role.Dress.ItemIsDressed("girl_hair_002_001"));
            Texture2D hair = (Texture2D)role.Dress.GetDressItem("girl_hair_002_001").ItemRenderers[0].material.GetTexture("_MainTex");
            Assert.All(hair.GetPixels(), c => Assert.True(c.a > 0f));
        }
    }
}
