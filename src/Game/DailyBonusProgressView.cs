/*
 * Shows the state of one day of the daily bonus track: past, active, upcoming, or completed just
 * now. Each instance holds its own m_DayIndex and listens to two signals. DailyProgressSignal sets
 * which panel is shown, and DailyProgressStateUpdateSignal plays the completion animation on the
 * cell whose day matches.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;
using TabTale;

namespace Game
{
    public class DailyBonusProgressView : GameView
    {
        [SerializeField]
        private Image m_HaveCompletePanel;
        [SerializeField]
        private Image m_ActivePanel;
        [SerializeField]
        private Image m_WillshowPanel;
        [SerializeField]
        private Text m_TextTitle;

        [SerializeField]
        private int m_DayIndex;

        [SerializeField]
        private GameObject m_CompleteSymbol;

        [Inject]
        public DailyProgressSignal mDailyProgressSignal { get; set; }

        [Inject]
        public DailyProgressStateUpdateSignal mDailyProgressStateUpdateSignal { get; set; }

        protected override void OnRegister()
        {
            // The listeners are added before base.OnRegister and the title is set after it. The
            // title is formatted with this cell's day number.
            mDailyProgressSignal.AddListener(initUI);
            mDailyProgressStateUpdateSignal.AddListener(ShowCompleteAnim);
            base.OnRegister();
            m_TextTitle.text = string.Format(GameLocalization.Get("txt_dailybonus_day"), m_DayIndex);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            mDailyProgressSignal.RemoveListener(initUI);
            mDailyProgressStateUpdateSignal.RemoveListener(ShowCompleteAnim);
        }

        private void initUI(int pCurDay, bool pTodayIsAvail)
        {
            // All three panels are turned off first, so that exactly one of them is on after each
            // call.
            SetPanelControl(false);
            // For example, with current day 3, cell 3 shows the active panel if today's gift is
            // available and the upcoming panel if not. Cells 4 and later show the upcoming panel,
            // and cells 1 and 2 show the completed panel with the tick.
            if (m_DayIndex == pCurDay)//当天
            {
                if (pTodayIsAvail)//当前日期内是否可供领取
                {
                    m_ActivePanel.gameObject.SetActive(true);
                    m_CompleteSymbol.SetActive(false);
                }
                else
                {
                    m_WillshowPanel.gameObject.SetActive(true);
                    m_CompleteSymbol.SetActive(false);
                }
            }
            else if (m_DayIndex > pCurDay)////将要来到
            {
                m_WillshowPanel.gameObject.SetActive(true);
                m_CompleteSymbol.SetActive(false);
            }
            else if (m_DayIndex < pCurDay)////已经完成
            {
                m_HaveCompletePanel.gameObject.SetActive(true);
                m_CompleteSymbol.SetActive(true);
            }
        }

        private void SetPanelControl(bool pShow)
        {
            m_HaveCompletePanel.gameObject.SetActive(pShow);
            m_ActivePanel.gameObject.SetActive(pShow);
            m_WillshowPanel.gameObject.SetActive(pShow);
        }

        /// <summary>
        /// Only the cell matching the dispatched day reacts. It switches from the active panel to
        /// the completed panel and animates the tick.
        /// </summary>
        private void ShowCompleteAnim(int pCurDay)
        {
            if (m_DayIndex != pCurDay)
                return;

            m_CompleteSymbol.SetActive(true);

            m_HaveCompletePanel.gameObject.SetActive(true);
            m_ActivePanel.gameObject.SetActive(false);

            // The tick fades from fully transparent to white while shrinking from double size to
            // normal, both over 0.3 seconds.
            m_CompleteSymbol.GetComponent<Image>().color = Color.clear;
            LeanTween.color(m_CompleteSymbol.GetComponent<RectTransform>(), Color.white, 0.3f);

            m_CompleteSymbol.transform.localScale = Vector3.one * 2f;
            LeanTween.scale(m_CompleteSymbol, Vector3.one, 0.3f);
        }
    }
}
