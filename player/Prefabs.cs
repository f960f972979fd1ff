using Game;
using UnityEngine;
using ZenmeNia;
using static Player.Scenes;

namespace Player
{
    /// <summary>The prefab stand-ins: for each path that the code instantiates and then reads a component or a
    /// named child from, the object with that component and those children.</summary>
    static class Prefabs
    {
        public static void Register()
        {
            Resources.RegisterPrefab("role/tallenor", Role);
            Resources.RegisterPrefab("Gold_Prefab", () =>
            {
                GameObject coin = Ui(null, "Gold_Prefab");
                coin.AddComponent<Canvas>();
                coin.AddComponent<UnityEngine.UI.Image>();
                return coin;
            });
            Resources.RegisterPrefab("debug/SkipRVPopup", () =>
            {
                GameObject popup = Popup<GameDebugSkipRVPopup>("SkipRVPopup");
                Button(popup.transform.GetChild(0).gameObject, "skip");
                Button(popup.transform.GetChild(0).gameObject, "watch");
                return popup;
            });
            foreach (string key in new[] { "RankPopup", "DailyBonusPopup", "MainStorePopup", "MiniStorePopup" })
                Resources.RegisterPrefab(key, () => Popup<TallenorGenericPopupBase>(key));
            foreach (string aside in System.Enum.GetNames(typeof(Augmentations.AsideType)))
                Resources.RegisterPrefab("aside/" + aside, () => Aside(aside));
            Resources.RegisterPrefab("aside/Coupon", () => Aside("Coupon"));
            Resources.RegisterPrefab("SelectRolePopup", () =>
            {
                GameObject popup = Popup<SelectRolePopup>("SelectRolePopup");
                foreach (GameRoleID role in System.Enum.GetValues(typeof(GameRoleID)))
                    Button(popup.transform.GetChild(0).gameObject, "role_" + role);
                return popup;
            });
            Resources.RegisterPrefab("NeedBuyGoldPopup", () =>
            {
                GameObject popup = Popup<NeedBuyGoldPopupView>("NeedBuyGoldPopup");
                Button(popup.transform.GetChild(0).gameObject, "gocontest");
                Button(popup.transform.GetChild(0).gameObject, "gostore");
                return popup;
            });
        }

        /// <summary>A role: its animator, the head bone, the head, body and eyelash renderers, and player_0 with
        /// the tooth.</summary>
        static GameObject Role()
        {
            GameObject role = new GameObject("tallenor");
            role.AddComponent<Animator>();
            role.AddComponent<TallenorRoleEntity>();
            Child(Child(role, "player_0"), "tooth");
            Child(role, "bone_Head");
            foreach (string renderer in new[] { "Head", "Body", "Eyelash" })
                Child(role, renderer).AddComponent<SkinnedMeshRenderer>();
            return role;
        }

        /// <summary>An aside: its talking character (an animator with the role animation) and its text.</summary>
        static GameObject Aside(string name)
        {
            GameObject aside = Ui(null, name);
            GameObject character = Child(aside, "Character");
            character.AddComponent<Animator>();
            character.AddComponent<TallenorRoleAnimation>();
            Ui(aside, "Text").AddComponent<UnityEngine.UI.Text>();
            return aside;
        }

        /// <summary>A popup: the popup component, its scaled panel and a close button (Popup_Close).</summary>
        static GameObject Popup<T>(string key) where T : TallenorGenericPopupBase
        {
            GameObject popup = Ui(null, key);
            GameObject panel = Ui(popup, "ScaleParent");
            Set(popup.AddComponent<T>(), ("m_ScaleParent", panel));
            Button(panel, "Popup_Close", TallenorUIButtonID.Popup_Close);
            return popup;
        }
    }
}
