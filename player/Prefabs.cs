// Stand-in for the game's prefab files (Unity assets): each prefab that the code instantiates, built in code with
// the components and named children that the code reads.
using Game;
using UnityEngine.UI;
using UnityEngine;
using ZenmeNia;
using static Player.Scenes;

namespace Player
{
    /// <summary>The prefab stand-ins: for each path that the code instantiates and then reads a component or a
    /// named child from, the object with that component and those children.</summary>
    static class Prefabs
    {
        /// <summary>
        /// Each prefab key is handed to Resources with a delegate, so the body that builds the
        /// object runs whenever Resources calls it, not as part of the registration line. The child
        /// names given here are what Host.Find matches against the end of an object's path. For
        /// example, "click Popup_Close" takes the first active object whose path ends in
        /// "/Popup_Close", and "Row3/rolename" narrows the match to one row.
        /// </summary>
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
            Resources.RegisterPrefab("DailyBonusPopup", DailyBonusPopup);
            Resources.RegisterPrefab("RankPopup", RankPopup);
            Resources.RegisterPrefab("RateUsPopup", () =>
            {
                // Popup<T> has already made the ScaleParent child, so the Find on the next line
                // returns the panel and not null.
                GameObject popup = Popup<GameRateUsPopup>("RateUsPopup");
                GameObject panel = popup.transform.Find("ScaleParent").gameObject;
                // The three buttons are made on the panel under these exact names, so a click
                // command can reach each of them by its name.
                foreach (string button in new[] { "Later", "RateNow", "AskMe" }) Button(panel, button);
                // AskTrue is a bare UI child that is given to the popup as its m_AskTrue member;
                // no graphic or button is added to it.
                GameObject check = Ui(panel, "AskTrue");
                Set(popup.GetComponent<GameRateUsPopup>(), ("m_AskTrue", check));
                return popup;
            });
            Resources.RegisterPrefab("CoinGround", () =>
            {
                GameObject ground = Ui(null, "CoinGround");
                // Five coins are made, named coin_0 to coin_4 in array order.
                GameObject[] coins = new GameObject[5];
                for (int i = 0; i < coins.Length; i++)
                {
                    coins[i] = Ui(ground, "coin_" + i);
                    // At zero scale a coin has no visible size until something scales it up.
                    coins[i].transform.localScale = Vector3.zero;
                }
                Set(ground.AddComponent<DailyRewardCoinView>(), ("Allcoins", coins));
                return ground;
            });
            // Each of the two Find calls below looks up the same ScaleParent made by Popup<T>, so
            // both buttons end up side by side on the panel.
            Resources.RegisterPrefab("debug/SkipRVPopup", () =>
            {
                GameObject popup = Popup<GameDebugSkipRVPopup>("SkipRVPopup");
                Button(popup.transform.Find("ScaleParent").gameObject, "skip");
                Button(popup.transform.Find("ScaleParent").gameObject, "watch");
                return popup;
            });
            // In C# a foreach variable is a fresh variable in each pass, so each lambda keeps its
            // own key. For example, "MainStorePopup" builds a popup of that name with only the
            // base popup parts.
            foreach (string key in new[] { "MainStorePopup", "MiniStorePopup" })
                Resources.RegisterPrefab(key, () => Popup<TallenorGenericPopupBase>(key));
            // One aside prefab is made for each AsideType name, under the key "aside/" plus that
            // name. Each lambda keeps its own name for the same foreach reason as above.
            foreach (string aside in System.Enum.GetNames(typeof(Augmentations.AsideType)))
                Resources.RegisterPrefab("aside/" + aside, () => Aside(aside));
            // Coupon is registered apart from the enum's names, using the same builder.
            Resources.RegisterPrefab("aside/Coupon", () => Aside("Coupon"));
            Resources.RegisterPrefab("SelectRolePopup", () =>
            {
                GameObject popup = Popup<SelectRolePopup>("SelectRolePopup");
                // One button is made for each GameRoleID value, named "role_" plus the value's
                // name, and all of them sit on the popup's panel.
                foreach (GameRoleID role in System.Enum.GetValues(typeof(GameRoleID)))
                    Button(popup.transform.Find("ScaleParent").gameObject, "role_" + role);
                return popup;
            });
            Resources.RegisterPrefab("prefabs/Makeup_Category", () =>
            {
                GameObject tab = Ui(null, "Makeup_Category");
                MakeupCategoryButton button = tab.AddComponent<MakeupCategoryButton>();
                // The category tab holds a BG image and an Icon image, and LockState adds the
                // shared lock children under a State child.
                Set(button, ("m_CategoryBG", Panel(tab, "BG")), ("m_CategoryIcon", Panel(tab, "Icon")));
                LockState(tab);
                return tab;
            });
            // Each category gets its own key and object name. For example, "Cheek" registers
            // "prefabs/Makeup_Item_Cheek", which builds an object named "Makeup_Item_Cheek".
            foreach (string category in new[] { "Cheek", "Lipgloss", "Lipstick", "Painting", "EyeShadow", "EyeLine", "EyeLash", "Eyebrow", "EyeColor" })
                Resources.RegisterPrefab("prefabs/Makeup_Item_" + category, () => MakeupItem("Makeup_Item_" + category));
            Resources.RegisterPrefab("prefabs/makeup_item_clear", () =>
            {
                // The clear button is only an image with MakeupClearButton; unlike the items, it
                // gets no lock state.
                GameObject clear = Ui(null, "makeup_item_clear");
                clear.AddComponent<Image>();
                clear.AddComponent<MakeupClearButton>();
                return clear;
            });
            Resources.RegisterPrefab("prefabs/Dressup_Category", () =>
            {
                GameObject tab = Ui(null, "Dressup_Category");
                // Sale is a bare UI child, and it is wired as m_SaleIcon alongside the BG and Icon
                // images.
                GameObject sale = Ui(tab, "Sale");
                Set(tab.AddComponent<TallenorDressupCategoryButton>(), ("m_CategoryBG", Panel(tab, "BG")), ("m_CategoryIcon", Panel(tab, "Icon")),
                    ("m_SaleIcon", sale));
                LockState(tab);
                return tab;
            });
            Resources.RegisterPrefab("prefabs/Dressup_Item", DressupItem);
            Resources.RegisterPrefab("CouponItemPrefab", () =>
            {
                GameObject card = Ui(null, "CouponItemPrefab");
                // C# evaluates tuple arguments from left to right, so the card's children are
                // created in the order NewIcon, Time, Discount. Host.TopmostAbove ranks later
                // siblings above earlier ones.
                Set(card.AddComponent<DressCouponItemView>(), ("m_NewIcon", Panel(card, "NewIcon")), ("m_TextTime", Ui(card, "Time").AddComponent<Text>()),
                    ("m_TextDisValue", Ui(card, "Discount").AddComponent<Text>()));
                return card;
            });
            Resources.RegisterPrefab("dress_sale_pause", () =>
            {
                GameObject popup = Popup<DressSalePausePopup>("dress_sale_pause");
                Button(popup.transform.Find("ScaleParent").gameObject, "sale_leave");
                return popup;
            });
            // The key "GragGame" is kept as it stands; the name the game asks Resources for must
            // match it letter for letter.
            Resources.RegisterPrefab("GragGame", GrabGame);
            // The grab bags are plain objects with no RectTransform, so Host treats them as 3-D
            // objects. Tap and drag reach them through the main camera's view of their position.
            Resources.RegisterPrefab("grabbag", () => { GameObject bag = new GameObject("grabbag"); bag.AddComponent<Animator>(); return bag; });
            Resources.RegisterPrefab("grabbag_draw", () => { GameObject bag = new GameObject("grabbag_draw"); bag.AddComponent<Animator>(); return bag; });
            foreach (string token in new[] { "grab_add_001", "grab_reduce_001" })
                Resources.RegisterPrefab("vote/" + token, () =>
                {
                    // Host.Tap turns down a UI object that has no Collider ("a UI object, click
                    // it"). The 100 by 100 by 10 box lets these tokens be tapped as well as
                    // clicked.
                    GameObject item = Ui(null, token);
                    item.AddComponent<Image>();
                    item.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 10f);
                    item.AddComponent<Rigidbody>();
                    // The flag comes from the token's prefix: "grab_add_001" gives m_IsAdd true,
                    // and "grab_reduce_001" gives false.
                    Set(item.AddComponent<GameVoteItemButton>(), ("m_IsAdd", token.StartsWith("grab_add")));
                    return item;
                });
            foreach (string token in new[] { "Add_001", "Add_002", "Add_003", "Reduce_001", "Reduce_002", "Reduce_003", "camera", "Guide" })
                Resources.RegisterPrefab("vote/PartyVoteItem_" + token, () =>
                {
                    GameObject item = Ui(null, "PartyVoteItem_" + token);
                    item.AddComponent<Image>();
                    item.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 10f);
                    item.AddComponent<Rigidbody>();
                    // Only a "Reduce" prefix clears the add flag. For example, "Reduce_002" gives
                    // add false and camera false, "camera" gives add true and camera true, and
                    // "Guide" gives add true and camera false.
                    Set(item.AddComponent<PartyVoteItem>(), ("m_IsAdd", !token.StartsWith("Reduce")), ("m_IsCamera", token == "camera"));
                    return item;
                });
            // The three keys Character_Effect_01 to Character_Effect_03 all build the same object,
            // named Character_Effect. The lambda never reads i, so the loop variable being shared
            // has no effect on what it builds.
            for (int i = 1; i <= 3; i++)
                Resources.RegisterPrefab("Character_Effect_0" + i, () =>
                {
                    GameObject effect = new GameObject("Character_Effect");
                    GameObject sparkle = Child(effect, "Sparkle");
                    sparkle.AddComponent<ParticleSystem>();
                    // The Sparkle child's transform is the only entry in flowerObject, and the
                    // offset points one unit up.
                    PartyEffect party = Set(effect.AddComponent<PartyEffect>(), ("flowerObject", new[] { sparkle.transform }), ("offSetPos", new Vector3(0f, 1f, 0f)));
                    party.flowCharacter = true;
                    // "bone_Head" matches the child of that name that Role gives every tallenor.
                    party.flowerBoneName = new[] { "bone_Head" };
                    return effect;
                });
            // The trail's particle system loops, and the walk effect sits on the same object.
            Resources.RegisterPrefab("Contest_Walk", () => { GameObject trail = new GameObject("Contest_Walk"); trail.AddComponent<ParticleSystem>().loop = true; trail.AddComponent<ContestWalkEffect>(); return trail; });
            Resources.RegisterPrefab("contest_handbag", () => { GameObject bag = new GameObject("contest_handbag"); bag.AddComponent<Animator>(); return bag; });
            // The guide is a bare popup: its shade, its ScaleParent panel and its Popup_Close
            // button.
            Resources.RegisterPrefab("contest_catwalk_guide", () => Popup<TallenorGenericPopupBase>("contest_catwalk_guide"));
            Resources.RegisterPrefab("contest_select_scene", ContestSelectScene);
            Resources.RegisterPrefab("contest_result", ContestResult);
            // These four labels share the "vote/PartyVoteItem_" prefix with the vote tokens above.
            // Their keys differ from those, so they register separate prefabs.
            foreach (string label in new[] { "good", "cool", "perfect", "miss" })
                Resources.RegisterPrefab("vote/PartyVoteItem_" + label, () =>
                {
                    GameObject effect = Ui(null, "PartyVoteItem_" + label);
                    Set(effect.AddComponent<PartyVoteEffect>(), ("offset_y", 50f));
                    return effect;
                });
            Resources.RegisterPrefab("DressSaleTransition", () =>
            {
                GameObject transition = Ui(null, "DressSaleTransition");
                // The transition carries its own Canvas. Its Loading child holds the Mask,
                // LogoIcon and LogoRole images, created in that order.
                transition.AddComponent<Canvas>();
                GameObject loading = Ui(transition, "Loading");
                Set(loading.AddComponent<DressSaleLoading>(), ("m_Mask", Panel(loading, "Mask")), ("m_LogoIcon", Panel(loading, "LogoIcon")),
                    ("m_LogoRole", Panel(loading, "LogoRole")));
                transition.AddComponent<DressSaleTransition>();
                return transition;
            });
            Resources.RegisterPrefab("dressup_game_guide", () => Popup<TallenorGenericPopupBase>("dressup_game_guide"));
            Resources.RegisterPrefab("contest_catwalk_pause", () =>
            {
                GameObject popup = Popup<ContestCatwalkPausePopup>("contest_catwalk_pause");
                Button(popup.transform.Find("ScaleParent").gameObject, "contest_pause_resume");
                Button(popup.transform.Find("ScaleParent").gameObject, "contest_pause_map");
                return popup;
            });
            foreach (string star in new[] { "processbar_movestar_dressup", "processbar_movestar_makeup", "goldStar" })
                Resources.RegisterPrefab(star, () =>
                {
                    GameObject root = Ui(null, star);
                    GameObject body = Ui(root, "Star");
                    body.AddComponent<Image>();
                    body.AddComponent<Animation>();
                    body.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 10f);
                    // Petals is a plain child made with Child, not Ui, so the particle that
                    // becomes m_DownParticle has no RectTransform.
                    Set(body.AddComponent<GameMoveStar>(), ("m_DownParticle", Child(body, "Petals").AddComponent<ParticleSystem>()));
                    return root;
                });
            Resources.RegisterPrefab("SkillLevelPopup", SkillLevelPopup);
            Resources.RegisterPrefab("hairParticle", () => { GameObject particle = new GameObject("hairParticle"); particle.AddComponent<ParticleSystem>(); return particle; });
            Resources.RegisterPrefab("hair/blow_hair", () =>
            {
                GameObject hair = new GameObject("blow_hair");
                hair.AddComponent<Animation>();
                hair.AddComponent<HairMoveAnimationControl>();
                return hair;
            });
            Resources.RegisterPrefab("hair/blow_water", () =>
            {
                GameObject water = new GameObject("blow_water");
                GameObject moving = Child(water, "Moving");
                moving.AddComponent<Animation>();
                moving.AddComponent<HairMoveAnimationControl>();
                HairSalonDyeWaterHideControl drops = Child(water, "Drops").AddComponent<HairSalonDyeWaterHideControl>();
                // Ten drops are made, s16 through s25. For example, i = 16 adds a child named
                // "s16" with a SkinnedMeshRenderer and sets that renderer as the member "s16".
                for (int i = 16; i <= 25; i++)
                    Set(drops, ("s" + i, Child(drops.gameObject, "s" + i).AddComponent<SkinnedMeshRenderer>()));
                return water;
            });
            Resources.RegisterPrefab("hair/drop_water", () =>
            {
                GameObject drop = Ui(null, "drop_water");
                Image image = drop.AddComponent<Image>();
                HairSalonDropWaterControl control = drop.AddComponent<HairSalonDropWaterControl>();
                // These two members are public fields, so they are assigned directly rather than
                // through Set. imgRect is the drop's own RectTransform, which Ui gave it.
                control.img = image;
                control.imgRect = drop.GetComponent<RectTransform>();
                return drop;
            });
            for (int i = 1; i <= 10; i++)
            {
                // The string is declared inside the loop body, so each lambda captures its own
                // copy; i = 7 gives "girl_hair_007_001". A lambda that read i directly would share
                // the one loop variable, which is 11 once the loop ends.
                string hair = $"girl_hair_{i:D3}_001";
                Resources.RegisterPrefab("dress/" + hair, () =>
                {
                    GameObject model = new GameObject(hair);
                    GameObject mesh = Child(model, "hair_mesh");
                    // The mesh box is 0.3 high and centred on the part at 1.65, so it reaches from
                    // 1.5 to 1.8 in the model's space. That places it around the role's Head part
                    // at 1.6.
                    mesh.transform.localPosition = new Vector3(0f, 1.65f, 0f);
                    mesh.AddComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(0.24f, 0.3f, 0.24f)) };
                    return model;
                });
            }
            // The photo, sticker and salon list buttons all come from ListButton, which differ
            // only in the button component and the object's name.
            Resources.RegisterPrefab("normale_clickbutton", () => ListButton<PhotoItemButton>("normale_clickbutton"));
            Resources.RegisterPrefab("sticker_button", () => ListButton<PhotoStickerItemButton>("sticker_button"));
            Resources.RegisterPrefab("sticker", () =>
            {
                // The placed sticker is an image with StickerDragButton, and it has neither an
                // icon child nor a selected mark.
                GameObject sticker = Ui(null, "sticker");
                sticker.AddComponent<Image>();
                sticker.AddComponent<StickerDragButton>();
                return sticker;
            });
            Resources.RegisterPrefab("hair_button_dress", () => ListButton<HairSalonItemButton>("hair_button_dress"));
            Resources.RegisterPrefab("hair_button_color", () => ListButton<HairSalonColorButton>("hair_button_color"));
            Resources.RegisterPrefab("NeedBuyGoldPopup", () =>
            {
                // Popup<T> supplies the close button, and these two extra buttons go on the same
                // ScaleParent panel.
                GameObject popup = Popup<NeedBuyGoldPopupView>("NeedBuyGoldPopup");
                Button(popup.transform.Find("ScaleParent").gameObject, "gocontest");
                Button(popup.transform.Find("ScaleParent").gameObject, "gostore");
                return popup;
            });
        }

        /// <summary>A role: its animator, the head bone, the head, body and eyelash renderers, and player_0 with
        /// the tooth.</summary>
        static GameObject Role()
        {
            // The role is a plain 3-D object; none of its parts get a RectTransform.
            GameObject role = new GameObject("tallenor");
            role.AddComponent<Animator>();
            role.AddComponent<TallenorRoleEntity>();
            // The tooth is a grandchild, so its path ends in "/tallenor/player_0/tooth", and a
            // command can name it as "player_0/tooth".
            Child(Child(role, "player_0"), "tooth");
            Child(role, "bone_Head");
            // Each tuple gives a part's name, its local position and its mesh box size. The Body
            // box is 1.4 high and centred at 0.8, so it spans 0.1 to 1.5; the Head box is 0.25
            // high at 1.6, so it spans 1.475 to 1.725.
            foreach ((string renderer, Vector3 at, Vector3 size) in new[]
            {
                ("Head", new Vector3(0f, 1.6f, 0f), new Vector3(0.2f, 0.25f, 0.2f)), ("Body", new Vector3(0f, 0.8f, 0f), new Vector3(0.4f, 1.4f, 0.3f)),
                ("Eyelash", new Vector3(0f, 1.64f, 0.1f), new Vector3(0.12f, 0.02f, 0.02f)),
            })
            {
                GameObject part = Child(role, renderer);
                part.transform.localPosition = at;
                // Each part gets a new Mesh that has only its bounds set.
                part.AddComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh { bounds = new Bounds(Vector3.zero, size) };
            }
            return role;
        }

        /// <summary>The daily bonus: its shade and its panel ("BackGround") with the help text, the six day markers in a
        /// row, three gift boxes (100, 200 and 300 coins) in a row below them, the MoreAward, HaveDone and OpenAllItem
        /// buttons below those, the close button, the spot the coins fly to, the anchor it flies in from, and the guide
        /// hand's holder.</summary>
        static GameObject DailyBonusPopup()
        {
            GameObject popup = Ui(null, "DailyBonusPopup");
            // The shade is made before the panel and is also put first among the popup's children.
            // Everything on the panel therefore comes later in hierarchy order and ranks above the
            // shade in Host.TopmostAbove.
            Shade(popup);
            GameObject panel = Ui(popup, "BackGround");
            Text help = Ui(panel, "HelpText").AddComponent<Text>();
            help.transform.localPosition = new Vector3(0f, 420f, 0f);
            // One marker is made per day, up to DailyBonusData.DayCount. The x position is -875 +
            // 250 × day, so day 1 sits at -625, day 2 at -375, and each further day 250 to the
            // right.
            for (int day = 1; day <= DailyBonusData.DayCount; day++)
            {
                GameObject marker = Ui(panel, "Day" + day);
                marker.transform.localPosition = new Vector3(-875f + 250f * day, 250f, 0f);
                GameObject symbol = Ui(marker, "CompleteSymbol");
                symbol.AddComponent<Image>();
                // The marker's Done, Today and Coming panels and its Title text are made in that
                // order. The day index stays 1-based, as the loop counts it.
                Set(marker.AddComponent<DailyBonusProgressView>(), ("m_HaveCompletePanel", Panel(marker, "Done")),
                    ("m_ActivePanel", Panel(marker, "Today")), ("m_WillshowPanel", Panel(marker, "Coming")),
                    ("m_TextTitle", Ui(marker, "Title").AddComponent<Text>()), ("m_DayIndex", day), ("m_CompleteSymbol", symbol));
            }
            // The gifts are collected in the order Gift1, Gift2, Gift3, and the whole list becomes
            // m_GiftItems.
            System.Collections.Generic.List<DailyRewardItemView> gifts = new System.Collections.Generic.List<DailyRewardItemView>();
            for (int i = 1; i <= 3; i++)
            {
                GameObject gift = Ui(panel, "Gift" + i);
                // The x position is -600 + 300 × i, which gives -300, 0 and 300. The coin amounts
                // are 100 × i, which gives 100, 200 and 300.
                gift.transform.localPosition = new Vector3(-600f + 300f * i, 0f, 0f);
                GameObject opened = Ui(gift, "Opened");
                // Opened starts inactive, so Host's click, tap and drag, which only find active
                // objects, cannot reach it until it is turned on; "show" still lists it.
                opened.SetActive(false);
                gifts.Add(Set(gift.AddComponent<DailyRewardItemView>(), ("m_CoinNum", 100 * i), ("m_Closed", Ui(gift, "Closed")), ("m_Opened", opened)));
            }
            // MoreAward and HaveDone sit at x -200 and 200 on the same row at y -250, so each has
            // its own screen point.
            TallenorUITweenScaleButton more = Ui(panel, "MoreAward").AddComponent<TallenorUITweenScaleButton>();
            more.transform.localPosition = new Vector3(-200f, -250f, 0f);
            Ui(more.gameObject, "Label").AddComponent<Text>();
            TallenorUITweenScaleButton done = Ui(panel, "HaveDone").AddComponent<TallenorUITweenScaleButton>();
            done.transform.localPosition = new Vector3(200f, -250f, 0f);
            // Button returns a component, so .gameObject is taken to give the popup a GameObject
            // as m_OpenAllBoxButton.
            GameObject openAll = Button(panel, "OpenAllItem").gameObject;
            openAll.transform.localPosition = new Vector3(0f, -400f, 0f);
            // The close button sits at the panel's top right (700, 420), on the same height as the
            // help text.
            Button(panel, "Popup_Close", TallenorUIButtonID.Popup_Close).transform.localPosition = new Vector3(700f, 420f, 0f);
            Set(popup.AddComponent<DailyBonusPopupView>(), ("m_HelpText", help), ("m_ShowRvButton", more), ("m_HaveDoneButton", done),
                ("m_OpenAllBoxButton", openAll), ("m_GiftItems", gifts), ("m_CoinMoveTarget", Ui(panel, "CoinTarget").transform),
                ("m_AnchorObj", Ui(popup, "Anchor").transform), ("guideHandObj", Ui(popup, "GuideHand")));
            return popup;
        }

        /// <summary>The rank list: its module (which binds RoleNameSetSignal while it is up) and its control, its shade (the
        /// mask button, "Mask"), the scrolled list of ten rows (100 high, in a grid) with their parts, the shield, the fly-in
        /// start, the rank-up effects, and the close button ("popup_close_rank").</summary>
        static GameObject RankPopup()
        {
            GameObject popup = Ui(null, "RankPopup");
            // The module is added before anything else on the root.
            popup.AddComponent<RankPopupModule>();
            GameObject panel = Ui(popup, "ScaleParent");
            GameObject scroll = Ui(panel, "RankScroll");
            // The view is 800 by 400 and the content is 800 by 1000 with 800 by 100 cells. Ten
            // rows exactly fill the content, and four fit in the view at once.
            scroll.GetComponent<RectTransform>().sizeDelta = new Vector2(800f, 400f);
            GameObject content = Ui(scroll, "Content");
            content.GetComponent<RectTransform>().sizeDelta = new Vector2(800f, 1000f);
            content.AddComponent<GridLayoutGroup>().cellSize = new Vector2(800f, 100f);
            ScrollRect rect = scroll.AddComponent<ScrollRect>();
            rect.content = content.GetComponent<RectTransform>();
            for (int i = 0; i < 10; i++)
            {
                // The rows are named Row1 to Row10, so a path such as "Row3/rolename" picks out
                // one row's name.
                GameObject row = Ui(content, "Row" + (i + 1));
                foreach (string part in new[] { "bg", "selfBg", "tip", "ItemRankImage" }) Panel(row, part);
                GameObject name = Ui(row, "rolename");
                name.transform.localPosition = new Vector3(-150f, 0f, 0f);
                name.AddComponent<Text>();
                // All ten rows share this key and the name "rolename". A plain "click rolename"
                // therefore takes the first active one in hierarchy order, which is Row1's.
                name.AddComponent<TallenorUINormalButton>().ButtonKey = "rank_set_name";
                // The fan count sits at x 150 and the rank text at x -340, on either side of the
                // name at -150.
                Ui(row, "fansNum").AddComponent<Text>().transform.localPosition = new Vector3(150f, 0f, 0f);
                Ui(row, "ItemText").AddComponent<Text>().transform.localPosition = new Vector3(-340f, 0f, 0f);
                row.AddComponent<RankItemControl>();
            }
            TallenorUITweenScaleButton close = Ui(panel, "popup_close_rank").AddComponent<TallenorUITweenScaleButton>();
            // The Mask shade is created last, after the panel. Shade then moves it to be the first
            // sibling, so the rows and the popup_close_rank button still come later in order and
            // rank above it in Host.TopmostAbove. Without that move, a click on the close button
            // would report "under Mask".
            Set(popup.AddComponent<RankPopupControl>(), ("m_ScaleParent", panel), ("startPos", Ui(popup, "StartPos")),
                ("Shield", Ui(popup, "Shield")), ("grid", content.transform), ("mRankScroll", rect),
                ("rankUpEffect", new[] { Child(panel, "RankUpEffect").AddComponent<ParticleSystem>() }),
                ("closeCloseAnim", close), ("m_MaskButton", Shade(popup, "Mask").gameObject.AddComponent<TallenorUINormalButton>()));
            return popup;
        }

        /// <summary>A makeup item: its icon, the selected mark, the brush with its tip (where it paints) and its
        /// resting and dragged poses, and its lock.</summary>
        static GameObject MakeupItem(string name)
        {
            GameObject item = Ui(null, name);
            MakeupItemButton button = item.AddComponent<MakeupItemButton>();
            GameObject selected = Ui(item, "Selected");
            // The selected mark starts inactive, so click and tap cannot find it until it is
            // turned on.
            selected.SetActive(false);
            GameObject brush = Ui(item, "Brush");
            // NormalPose and MovePose are siblings of the brush under the item, while Tip is a
            // child of the brush, so it moves with the brush.
            Set(button, ("m_Icons", new[] { Panel(item, "Icon") }), ("m_Selected", selected), ("m_DragBrush", brush.transform),
                ("m_PaintTrans", Ui(brush, "Tip").transform), ("m_NormalTrans", Ui(item, "NormalPose").transform),
                ("m_MoveTrans", Ui(item, "MovePose").transform));
            LockState(item);
            return item;
        }

        /// <summary>The lock of an item (GameButtonStateControl, or a kind of it): the lock mark, the price with its
        /// text, the free mark and the spot the coins fly from.</summary>
        static T LockState<T>(GameObject parent) where T : GameButtonStateControl
        {
            // The lock parts all hang under one State child, with priceText under price. Their
            // paths end in "State/lock", "State/price/priceText" and so on.
            GameObject state = Ui(parent, "State");
            GameObject price = Ui(state, "price");
            Ui(price, "priceText").AddComponent<Text>();
            // The method is generic so that a caller can ask for a kind of GameButtonStateControl
            // and get back the derived type with the shared lock members already set.
            return Set(state.AddComponent<T>(), ("m_LockLabel", Ui(state, "lock")), ("m_PriceLabel", price),
                ("m_GetFreeLabel", Ui(state, "getfree")), ("m_GoldTrans", Ui(state, "gold").transform));
        }

        /// <summary>
        /// This wrapper is for items whose lock needs no more than the base control.
        /// </summary>
        static GameButtonStateControl LockState(GameObject parent) => LockState<GameButtonStateControl>(parent);

        /// <summary>A dress-up item: its icon, the worn mark, and its lock with the sale's parts (the sale price with
        /// the struck-out one, the stock bars, the sold-out marks, the sale icon).</summary>
        static GameObject DressupItem()
        {
            GameObject item = Ui(null, "Dressup_Item");
            Image icon = Panel(item, "Icon");
            Image selected = Panel(item, "Select");
            Set(item.AddComponent<TallenorDressupItemButton>(), ("m_Icon", icon), ("m_Select", selected));
            // The generic form keeps the derived type, so the sale members can be set on state
            // further down.
            DressSaleButtonStateControl state = LockState<DressSaleButtonStateControl>(item);
            // SalePrice hangs under the State child, not under the item.
            GameObject priceObject = Ui(state.gameObject, "SalePrice");
            DressSalePriceControl price = priceObject.AddComponent<DressSalePriceControl>();
            Set(price, ("m_CurPrice", Ui(priceObject, "CurPrice").AddComponent<Text>()), ("m_OriginPrice", Ui(priceObject, "OriginPrice").AddComponent<Text>()),
                ("m_OriginPriceLine", Panel(priceObject, "Line")), ("m_SoldOut", Ui(priceObject, "SoldOut")), ("m_SoldIcon", Ui(priceObject, "SoldIcon")),
                ("AlphaImage", Panel(priceObject, "Alpha")), ("soldImage", Ui(priceObject, "SoldImage")));
            foreach (string bar in new[] { "m_StorageGreen", "m_StorageYellow", "m_StorageRed" })
            {
                // Substring(2) drops "m_", so "m_StorageGreen" becomes the child "StorageGreen".
                // Its storage item holds one Bar, and the inner Set returns that storage item for
                // the outer Set to store under the member name.
                GameObject storage = Ui(priceObject, bar.Substring(2));
                Set(price, (bar, Set(storage.AddComponent<DressSaleStorageItem>(), ("m_StorageArray", new[] { Ui(storage, "Bar") }))));
            }
            // SoldoutIcon is a child of the item, not of State, and it starts inactive.
            GameObject soldout = Ui(item, "SoldoutIcon");
            soldout.SetActive(false);
            Set(state, ("m_SalePriceControl", price), ("m_SaleIcon", Ui(item, "SaleIcon")), ("m_SoldoutIcon", soldout));
            return item;
        }

        /// <summary>The sale's tug-of-war: its camera mark, the roles' and the bag's places, the UI (the bar with its
        /// marker and its value, the tokens' root over the screen, the clock, the pause button, the mask and logos).</summary>
        static GameObject GrabGame()
        {
            GameObject game = Ui(null, "GragGame");
            GameObject camera = Child(game, "CameraMark");
            // The mark sits one unit up and four along z, and is turned 180° about y so it faces
            // back toward -z, where Roles sit near the origin at x 1.
            camera.transform.position = new Vector3(0f, 1f, 4f);
            camera.transform.eulerAngles = new Vector3(0f, 180f, 0f);
            GameObject roles = Child(game, "Roles");
            roles.transform.position = new Vector3(1f, 0f, 0f);
            GameObject ui = Ui(game, "UIRoot");
            GameObject bar = Ui(ui, "Bar");
            // The bar starts at 0.5, halfway along.
            bar.AddComponent<Scrollbar>().value = 0.5f;
            Ui(bar, "Value").AddComponent<Text>();
            GameObject tokens = Ui(ui, "Tokens");
            // The token root sits 300 below the UI root's centre.
            tokens.transform.localPosition = new Vector3(0f, -300f, 0f);
            GameObject vote = Ui(ui, "Vote");
            // TallenorMainController.UICamera is read when this method runs, so the vote control
            // gets whatever UI camera is set at that moment.
            Set(vote.AddComponent<DressSaleVoteControl>(), ("m_GoodRoot", tokens.transform), ("m_UICamera", TallenorMainController.UICamera),
                ("m_ParticleEnd", Ui(bar, "End").transform), ("m_ProgressImage", Panel(bar, "Progress")));
            Ui(ui, "Clock").AddComponent<DressGrabTimeControl>();
            // Button makes the pause button, and the pause component is added to the same object
            // further down, as m_PauseButton.
            GameObject pause = Button(ui, "button_pause").gameObject;
            Set(game.AddComponent<DressGrabbagControl>(), ("m_DragGameRoot", roles.transform), ("m_BagRoot", Child(game, "BagRoot").transform),
                ("m_VoteControl", vote.GetComponent<DressSaleVoteControl>()), ("m_Mask", Panel(ui, "Mask")), ("m_UIRoot", ui),
                ("m_PlayCameraTransform", camera.transform), ("m_LogoIcon", Panel(ui, "LogoIcon")), ("m_LogoRole", Panel(ui, "LogoRole")),
                ("m_PauseButton", pause.AddComponent<DressGamePauseButton>()), ("m_ProcessLine", Ui(bar, "Marker").transform));
            return game;
        }

        /// <summary>The skill bars shown at a mini-game's end: the panel (with its hidden place) holding the bar with
        /// the dress, makeup and dance skills (each its star mark, particle, fill, glow and level text), the flying star
        /// and the finish particle.</summary>
        static GameObject SkillLevelPopup()
        {
            GameObject popup = Ui(null, "SkillLevelPopup");
            GameObject panel = Ui(popup, "Panel");
            GameObject bar = Ui(panel, "ProcessBar");
            FinishStarManager manager = popup.AddComponent<FinishStarManager>();
            // The three skill rows sit at y 80, 0 and -80 inside the bar.
            foreach ((string skill, float y) in new[] { ("dress", 80f), ("makeup", 0f), ("dance", -80f) })
            {
                GameObject row = Ui(bar, skill);
                row.transform.localPosition = new Vector3(0f, y, 0f);
                // The member names are built from the skill. For example, "dress" sets
                // DressupEndPos, dressParticle, dressFillImage, dressEffectImage and dressLvText.
                string prefix = skill == "dress" ? "Dressup" : skill == "makeup" ? "Makeup" : "Dance";
                GameObject particle = Ui(row, "Particle");
                particle.AddComponent<ParticleSystem>();
                Set(manager, (prefix + "EndPos", Ui(row, "EndStar").transform), (skill + "Particle", particle),
                    (skill + "FillImage", Panel(row, "Fill")), (skill + "EffectImage", Panel(row, "Glow")), (skill + "LvText", Ui(row, "Level").AddComponent<Text>()));
            }
            // flyStar and HideTrans are public fields, so they are assigned directly rather than
            // through Set.
            manager.flyStar = Panel(panel, "FlyStar");
            GameObject hide = Ui(popup, "Hidden");
            // The hidden place is 1200 above the popup's centre.
            hide.transform.localPosition = new Vector3(0f, 1200f, 0f);
            manager.HideTrans = hide.transform;
            // Finish is a plain child made with Child, so the finish particle has no
            // RectTransform.
            Set(manager, ("processBar", bar.transform), ("m_PanelTrans", panel.transform), ("finishPar", Child(popup, "Finish").AddComponent<ParticleSystem>()));
            return popup;
        }

        /// <summary>A button of a list (the salon's, the cover editor's): its icon and its selected mark.</summary>
        static GameObject ListButton<T>(string name) where T : Component
        {
            GameObject button = Ui(null, name);
            // Unlike the makeup item's, this Selected mark stays active.
            Set(button.AddComponent<T>(), ("m_Icon", Panel(button, "Icon")), ("m_Selected", Ui(button, "Selected")));
            return button;
        }

        /// <summary>The stage popup: the title, the role's picture (a raw image), the area that turns the role, the stages with
        /// their lock and check mark (shown only), and the ready button (Popup_Save), which pulses.</summary>
        static GameObject ContestSelectScene()
        {
            GameObject popup = Popup<ContestSelectSceneControl>("contest_select_scene");
            GameObject panel = popup.transform.Find("ScaleParent").gameObject;
            Ui(panel, "RotateArea").AddComponent<ContestSelectSceneRotateButton>();
            // The numeric value of each stage indexes this three-slot array, so ContestStageType's
            // values must lie in 0 to 2. A larger value would throw IndexOutOfRangeException while
            // the popup is built.
            ContestSelectSceneItem[] items = new ContestSelectSceneItem[3];
            foreach (ContestStageType stage in System.Enum.GetValues(typeof(ContestStageType)))
            {
                GameObject item = Ui(panel, "Stage_" + stage);
                GameObject check = Ui(item, "CheckMark");
                check.SetActive(false);
                items[(int)stage] = Set(item.AddComponent<ContestSelectSceneItem>(), ("m_StageType", stage), ("m_Lock", Ui(item, "Lock")), ("m_CheckMark", check));
                // handleClick is set after Set, on the item that Set returned.
                items[(int)stage].handleClick = false;
            }
            // The ready button sits at y -560 and the title at 560, at opposite ends of the panel.
            TallenorUINormalButton ready = Button(panel, "Popup_Save", TallenorUIButtonID.Popup_Save);
            ready.transform.localPosition = new Vector3(0f, -560f, 0f);
            Text title = Ui(panel, "Title").AddComponent<Text>();
            title.transform.localPosition = new Vector3(0f, 560f, 0f);
            RawImage picture = Ui(panel, "RoleImage").AddComponent<RawImage>();
            // With raycastTarget off, Host.TopmostAbove skips the picture even once it is shown,
            // so the stage items beneath it still take clicks.
            picture.raycastTarget = false;
            picture.gameObject.SetActive(false);
            // The readyAnim tween is added to the ready button's own object.
            Set(popup.GetComponent<ContestSelectSceneControl>(), ("m_RawIamge", picture), ("m_TittleText", title),
                ("items", items), ("readyAnim", ready.gameObject.AddComponent<TallenorTweenScale>()), ("m_MainPopup", panel));
            return popup;
        }

        /// <summary>The contest result: the grade (its three sprites), the coins by kind with their icons, the total and the
        /// fans; the ok button (the map button, which pulses), the coin and fan that fly to their counters from where they
        /// are made, and the store panel beside the main panel.</summary>
        static GameObject ContestResult()
        {
            GameObject popup = Popup<ContestResultPopup>("contest_result");
            GameObject panel = popup.transform.Find("ScaleParent").gameObject;
            GameObject main = Ui(panel, "MainPopup");
            // The main panel sits 300 to the left, and Store, GoldTarget, FansTarget and FlyPanel
            // are its siblings under ScaleParent.
            main.transform.localPosition = new Vector3(-300f, 0f, 0f);
            Image grade = Panel(main, "Grade");
            // The grade image starts inactive.
            grade.gameObject.SetActive(false);
            // Each call to Score or Icon makes a new child of main, so each name is used once.
            // Icon's children start inactive, so clicks cannot find them until they are shown.
            Text Score(string name) => Ui(main, name).AddComponent<Text>();
            GameObject Icon(string name)
            {
                GameObject icon = Ui(main, name);
                icon.SetActive(false);
                return icon;
            }
            TallenorUITweenScaleButton ok = Ui(main, "contest_result_ok").AddComponent<TallenorUITweenScaleButton>();
            ok.transform.localPosition = new Vector3(0f, -560f, 0f);
            // The three grade sprites are loaded from Resources when the popup is built. The
            // tuple's left-to-right order sets the order in which main's and the panel's children
            // are created.
            Set(popup.GetComponent<ContestResultPopup>(), ("m_Grade_01", Resources.Load<Sprite>("contest/grade_01")), ("m_Grade_02", Resources.Load<Sprite>("contest/grade_02")),
                ("m_Grade_03", Resources.Load<Sprite>("contest/grade_03")), ("m_GradeImage", grade), ("m_ScoreGrade", Score("ScoreGrade")),
                ("m_ScoreDressup", Score("ScoreDressup")), ("m_ScoreMakeup", Score("ScoreMakeup")), ("m_ScoreHair", Score("ScoreHair")),
                ("m_ScoreEffect", Score("ScoreEffect")), ("m_AllScore", Score("AllScore")), ("m_Fans", Score("Fans")), ("m_MapButton", ok),
                ("m_IconDressup", Icon("IconDressup")), ("m_IconMakeup", Icon("IconMakeup")), ("m_IconHair", Icon("IconHair")), ("m_IconEffect", Icon("IconEffect")),
                ("m_MainPopup", main), ("m_Store", Ui(panel, "Store")), ("goldMoveTarget", Ui(panel, "GoldTarget")), ("funsMoveTarget", Ui(panel, "FansTarget")),
                ("goldCoin", Ui(main, "GoldCoin")), ("FunsCoin", Ui(main, "FansCoin")), ("createPanel", Ui(panel, "FlyPanel")));
            return popup;
        }

        /// <summary>
        /// Every panel is a UI child with an Image, so it takes part in Host.TopmostAbove's hit
        /// test for as long as its raycastTarget is on.
        /// </summary>
        internal static Image Panel(GameObject parent, string name) => Ui(parent, name).AddComponent<Image>();

        /// <summary>An aside over the whole popup canvas: its talking character (an animator with the role animation) and
        /// its text.</summary>
        static GameObject Aside(string name)
        {
            GameObject aside = Ui(null, name);
            RectTransform rect = aside.GetComponent<RectTransform>();
            // With the anchors at 0 and 1 and sizeDelta zero, Host.Size gives zero plus the whole
            // span times the parent's size. Under a 1080 by 1920 parent, for example, it measures
            // 1080 by 1920.
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.sizeDelta = Vector2.zero;
            // The talking character is a plain child with no RectTransform.
            GameObject character = Child(aside, "Character");
            character.AddComponent<Animator>();
            character.AddComponent<TallenorRoleAnimation>();
            // The text's raycastTarget is off, so it never ranks above other UI in
            // Host.TopmostAbove.
            Ui(aside, "Text").AddComponent<UnityEngine.UI.Text>().raycastTarget = false;
            return aside;
        }

        /// <summary>What a popup has behind its panel: a graphic over the whole screen that takes the pointer, so the
        /// UI beneath waits while the popup is up.</summary>
        static Image Shade(GameObject popup, string name = "Shade")
        {
            Image shade = Panel(popup, name);
            // A clear colour leaves the image invisible, but it still takes part in the pointer
            // hit test.
            shade.color = Color.clear;
            // CanvasSize comes from Scenes, so the shade's rectangle covers that whole size,
            // whatever point Host tests.
            shade.rectTransform.sizeDelta = CanvasSize;
            // Moving the shade to first place puts it below every later sibling, including a panel
            // made before it was called, as RankPopup's Mask is.
            shade.transform.SetAsFirstSibling();
            return shade;
        }

        /// <summary>A popup: the popup component, its shade, its scaled panel and a close button (Popup_Close).</summary>
        static GameObject Popup<T>(string key) where T : TallenorGenericPopupBase
        {
            // Every popup built here gets a ScaleParent child, which the callers'
            // transform.Find("ScaleParent") lookups rely on. Its close button is named Popup_Close
            // and carries that button ID.
            GameObject popup = Ui(null, key);
            Shade(popup);
            GameObject panel = Ui(popup, "ScaleParent");
            Set(popup.AddComponent<T>(), ("m_ScaleParent", panel));
            Button(panel, "Popup_Close", TallenorUIButtonID.Popup_Close);
            return popup;
        }
    }
}
