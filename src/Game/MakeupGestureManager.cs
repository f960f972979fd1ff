/*
 * Moves a gesture mover towards the face region for a makeup category and then back beside the
 * item buttons. A category button supplies the category, InitTargetPosition writes the matching
 * anchor into the mover's m_ToPos, and the gesture starts. A finger down stops the mover. A finger
 * up restarts it at once and, three seconds later, moves it onto the item button whose y is
 * closest to this object. The category and the fetched button list are kept in fields between
 * these calls.
 */
using ZenmeNia;
using Game;
using System.Collections;
using System.Collections.Generic;
using TabTale;
using UnityEngine;
namespace Game
{
    public class MakeupGestureManager :GameView
    {

        [SerializeField]
        private MakeupGestureMove makeupGestureMove;
        [SerializeField]
        private Transform m_EyeBrowPos;
        [SerializeField]
        private Transform m_EyePos;
        [SerializeField]
        private Transform m_LipPos;
        [SerializeField]
        private Transform m_CheekPos;
        [SerializeField]
        private Transform m_PaintPos;
        private TallenorMakeupCategory category;
        private List<MakeupItemButton> itemDataList;


        [Inject]
        public DownEventSignal m_DownSingal { get; set; }
        [Inject]
        public UpEventSignal m_UpEventSingal { get; set; }
        protected override void AddListeners()
        {
            base.AddListeners();
        }
 
        protected override void RemoveListeners()
        {
            base.RemoveListeners();
        }
        private void getMakeupCategoryButton(MakeupCategoryButton pButton)
        {
            category = pButton.CategoryData.Category;
            // The target is set before the gesture starts, so the mover already holds the new
            // category's anchor when StartGesture runs.
            InitTargetPosition(category);
            makeupGestureMove.StartGesture(true);
        }
        
        private void OnSceneDown(FingerDownEvent downEvent)
        {
            makeupGestureMove.stop();
        }
        private void OnSceneUP(FingerUpEvent downEvent)
        {
            StartCoroutine(StartKeepTime());
        }
        private IEnumerator StartKeepTime()
        {
            makeupGestureMove.StartGesture(true);
            // The gesture plays for three seconds before the mover is moved back next to the
            // button list.
            yield return new WaitForSeconds(3.0f);
            makeupGestureMove.transform.position = InitStartPosition().position;
        }
        private void InitTargetPosition(TallenorMakeupCategory _category)
        {
            Debug.LogError(_category.ToString());
            // Eye colour, lash, liner and shadow share one eye anchor, the two lip kinds share the
            // lip anchor, and both painting kinds share the paint anchor. An unlisted category
            // leaves m_ToPos as it was.
            switch (_category)
            {
                case TallenorMakeupCategory.Eyebrow:
                    makeupGestureMove.m_ToPos = m_EyeBrowPos.position;
                    break;
                case TallenorMakeupCategory.Eyecolor:
                case TallenorMakeupCategory.Eyelash:
                case TallenorMakeupCategory.Eyeline:
                case TallenorMakeupCategory.Eyeshadow:
                    makeupGestureMove.m_ToPos = m_EyePos.position;
                    break;
                case TallenorMakeupCategory.Cheek:
                    Debug.LogError("cheek");
                    makeupGestureMove.m_ToPos = m_CheekPos.position;
                    break;
                case TallenorMakeupCategory.Lipgloss:
                case TallenorMakeupCategory.Lipstick:
                    Debug.LogError("lip");
                    makeupGestureMove.m_ToPos = m_LipPos.position;
                    break;
                case TallenorMakeupCategory.Painting:
                case TallenorMakeupCategory.ForeheadPainting:
                    makeupGestureMove.m_ToPos = m_PaintPos.position;
                    break;
                default:
                    break;
            }
        }
        private Transform InitStartPosition()
        {
            // The list is fetched from the parent, as MakeupGuideControl does. Buttons farther than
            // this sentinel are never chosen.
            itemDataList = GetComponentInParent<GameMakeupUIControl>().ButtonList;
            float min = 1000000;
            Transform trans = null;
            foreach (var item in itemDataList)
            {
                // Only vertical distance counts. Example: with this object at y = 2 and buttons at
                // y = 0.5 and 1.8, the distances are 1.5 and 0.2, so the second button is picked.
                // On a tie the earlier button stays, because the test is strict.
                float value = Mathf.Abs(transform.position.y - item.transform.position.y);
                if (value < min)
                {
                    min = value;
                    trans = item.transform;
                }
            }

            return trans;
        }
    }

}
