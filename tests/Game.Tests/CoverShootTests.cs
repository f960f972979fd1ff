/*
 * Tests the cover shoot scene: entering from the map, picking a cover and a style in the editor,
 * placing and transforming a sticker, and leaving back to the map. Each test starts from
 * CoverShoot, which finishes the first flow, clicks the map's CoverShoot button and waits for the
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
    public class CoverShootTests
    {
        static Play CoverShoot() => new Play(Play.FirstFlowDone).Do("wait 4", "click CoverShoot", "wait 4");

        [Fact]
        public void TheShootOpensTheEditorOnCoversAndPicksChangeTheCoverAndStyleThenLeavingEndsTheFlowStep()
        {
            Play play = CoverShoot();
            Assert.Equal("CoverShoot", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            // The role switches to the cover-page animation data when the scene opens.
            Assert.IsType<CoverPageAnimationData>(TallenorRoot.GetInstance<TallenorRoleControl>().CurRole.Animation.SceneAnimData);
            Assert.True(Play.Find("Cover/Selected").activeSelf);
            Assert.Equal(6, Play.Find("ItemScroll/Grid").GetComponentsInChildren<PhotoItemButton>().Length);

            // A cover and a style are picked; the cover pick clears the Selected marker on the
            // default cover.
            play.Do("click Cover_2", "wait 1", "click Dec", "wait 1", "click Dec_4", "wait 1");
            Assert.Equal("cover_2", Play.Find<Image>("ImageEditor/Cover").sprite.name);
            Assert.Equal("style_4", Play.Find<Image>("ImageEditor/Style").sprite.name);
            Assert.False(Play.Find("Cover/Selected").activeSelf);
            Assert.True(Play.Find("ImageEditor/Background").activeSelf);
            // The role picture is drawn through a render texture.
            Assert.IsType<RenderTexture>(Play.Find<RawImage>("MainTexture/RolePicture").texture);

            GameGLDStateUnit state = TallenorRoot.GetInstance<GameGLDControl>().StateUnit;
            // Removing the CoverShoot step lets the test see that leaving marks it completed
            // again.
            state.CompletedFirstFlowStates.Remove(GameGLDFirstFlowState.CoverShoot.ToString());
            play.Do("click Back", "wait 4");
            Assert.Equal("Map", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.True(state.IsFirstFlowStateCompleted(GameGLDFirstFlowState.CoverShoot));
        }

        [Fact]
        public void AStickerIsPlacedSelectedScaledAndRotatedByItsCornerAndDeletedWhenDraggedOut()
        {
            Play play = CoverShoot().Do("click Sticker", "wait 1", "click Sticker_3", "wait 1", "drag sticker to stickerLayer", "wait 0.5");
            GameObject sticker = Play.Find("stickerLayer/sticker");
            Assert.Equal("Sticker_3", sticker.GetComponent<Image>().sprite.name);
            Assert.True(Play.Find("stickerLayer/sticker/SelectBorder").activeSelf);

            // The corner follows the finger, also as it crosses the vertical through the sticker's centre.
            Transform handle = Play.Find("Handle").transform;
            // The expected finger offset is the handle's offset from the sticker plus the drag of
            // (-120, -60), converted with the 10 / Screen.height factor.
            Vector3 finger = handle.position - sticker.transform.position + new Vector3(-120f, -60f, 0f) * (10f / Screen.height);
            play.Do("drag Handle -120 -60", "wait 0.5");
            Vector3 corner = handle.position - sticker.transform.position;
            // The sticker's scale must have moved away from 1.
            Assert.NotEqual(1f, sticker.transform.localScale.x, 2);
            // The handle's direction from the sticker's centre must match the finger's within 2
            // degrees, even after crossing the vertical line through the centre.
            Assert.InRange(Mathf.DeltaAngle(Mathf.Atan2(finger.y, finger.x) * Mathf.Rad2Deg, Mathf.Atan2(corner.y, corner.x) * Mathf.Rad2Deg), -2f, 2f);

            // Dragging the sticker 3000 units to the right takes it off the layer, which deletes
            // it.
            play.Do("drag sticker 3000 0", "wait 0.5");
            Assert.Null(Play.Find("stickerLayer/sticker"));
        }
    }
}
