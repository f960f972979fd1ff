/*
 * At Start, sets this object's Image to the ad-free sprite when GameGlobalData.IsBVersion is true
 * and to the store sprite otherwise. It then resizes the Image to the sprite's native size.
 */
using UnityEngine;
using UnityEngine.UI;
using TabTale;

namespace Game
{
    public class GameABTestChangeStoreIcon : GameView
    {
        [SerializeField] private Sprite m_StoreIcon;
        [SerializeField] private Sprite m_AdFreeIcon;

        protected override void Start ()
        {
            Image t_Image = gameObject.GetComponent<Image> ();
            if (GameGlobalData.IsBVersion)
                t_Image.sprite = m_AdFreeIcon;
            else
                t_Image.sprite = m_StoreIcon;

            t_Image.SetNativeSize ();
        }
    }
}
