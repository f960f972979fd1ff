/*
 * Shows a coupon card with its remaining time and discount text; Create loads it from a prefab and
 * fills it. SetData shows the new icon only outside a panel and formats the discount as a
 * percentage for English and as a tenths value for other languages. UpdateTime clamps negative
 * times to zero, and PlayTimeScale starts a pulse that runs at most once per view.
 */
using TabTale;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

namespace Game
{
    public class DressCouponItemView : GameView
    {
        [SerializeField]
        private Image m_NewIcon;
        [SerializeField]
        private Text m_TextTime;
        [SerializeField]
        private Text m_TextDisValue;

        public GameGLDCouponItemData CouponItemData { get; private set; }

        private bool m_InTimeScale = false;
        public static DressCouponItemView Create(GameGLDCouponItemData pCouponItemData, Transform pParent, bool pInPanel)
        {
            DressCouponItemView couponItemView = TallenorLoad.InstantiateOrCreate<DressCouponItemView>("CouponItemPrefab", pParent);
            couponItemView.SetData(pCouponItemData, pInPanel);
            return couponItemView;
        }

        protected override void Awake()
        {
            base.Awake();
            m_NewIcon.gameObject.SetActive(false);
        }

        public void SetData(GameGLDCouponItemData pCouponItemData, bool pInPanel)
        {
            CouponItemData = pCouponItemData;
            m_NewIcon.gameObject.SetActive(!pInPanel);
            UpdateTime(CouponItemData.TotalTime);

            var language = TallenorMainController.PluginManager.Language;

            bool isEnglish = (language == TallenorLanguage.English);

            // A discount of 0.3 shows as 30 in English and as 10 − 3 = 7 otherwise.
            float discount = isEnglish ? CouponItemData.Discount * 100 : (10 - CouponItemData.Discount * 10);
            m_TextDisValue.text = string.Format(GameLocalization.Get("txt_discount_value"), discount);
        }

        public void UpdateTime(int pSec)
        {
            // Clamping lets a countdown that has reached -1 still display 0.
            if (pSec < 0)
                pSec = 0;
            m_TextTime.text = string.Format(GameLocalization.Get("txt_lastTime"), pSec);
        }

        public void PlayTimeScale()
        {
            // The flag is never reset, so repeated calls each second do not stack tweens and the
            // pulse starts only once.
            if (m_InTimeScale == true)
                return;
            m_InTimeScale = true;
            Vector3 scale = transform.localScale;
            // The card shrinks to 96 percent over 0.3 seconds, then ping-pongs toward 104 percent
            // of the scale it had at the first call, every 0.8 seconds without end.
            LeanTween.scale(gameObject, scale * 0.96f, 0.3f).setOnComplete(() =>
            {
                LeanTween.scale(gameObject, scale * 1.04f, 0.8f).setLoopPingPong();

            });
        }
    }
}
