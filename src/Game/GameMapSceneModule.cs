/*
 * Registers the game map scene's signals and data with the base scene module and adds a daily
 * bonus module to the main controller. Each Init step is undone by its Clean counterpart.
 */
using UnityEngine;
using ZenmeNia;
using UnityEngine.UI;

namespace Game
{
    /// <summary>
    /// 游戏的主界面模块
    /// </summary>
    public class GameMapSceneModule : TallenorSceneModuleBase
    {
        #region MVC

        /// <summary>
        /// Every signal type bound here must also be unbound in CleanSignals, so the two lists have
        /// to stay matched.
        /// </summary>
        protected override void InitSignals()
        {
            base.InitSignals();
            Bind<GameMapBtnClickSignal>();
            Bind<GameMapChangeMainRoleSignal>();
            Bind<GameMapCreateCouponSignal>();
        }

        protected override void CleanSignals()
        {
            base.CleanSignals();
            Unbind<GameMapBtnClickSignal>();
            Unbind<GameMapChangeMainRoleSignal>();
            Unbind<GameMapCreateCouponSignal>();
        }

        protected override void InitDatas()
        {
            base.InitDatas();
            Bind<GameMapData>();
        }

        protected override void CleanDatas()
        {
            base.CleanDatas();
            Unbind<GameMapData>();
        }

        protected override void InitSubModules()
        {
            base.InitSubModules();

            TallenorMainController.Instance.AddModule<DailyBonusModule>();
        }

        /// <summary>
        /// The daily bonus module is removed before base cleanup runs, reversing the order used in
        /// InitSubModules.
        /// </summary>
        protected override void CleanSubModules()
        {
            TallenorMainController.Instance.RemoveModule<DailyBonusModule>();

            base.CleanSubModules();
        }

        #endregion
    }

    /// <summary>
    /// Dispatches a TallenorUIButtonID together with a Vector3 to its listeners.
    /// </summary>
    public class GameMapBtnClickSignal : global::strange.extensions.signal.impl.Signal<TallenorUIButtonID, Vector3>
    {
    }
}
