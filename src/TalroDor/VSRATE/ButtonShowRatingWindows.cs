/*
 * Toggles the rating windows and keeps a label in step with their visibility. The label is re-read
 * from RateUsManager every frame, so it stays correct even when the windows are shown or hidden
 * elsewhere.
 */
using UnityEngine;
using TalroDor.VSRATE;
using UnityEngine.UI;

namespace TalroDor.VSRATE
{
    public class ButtonShowRatingWindows : MonoBehaviour
    {
        public Text text;

        void Update()
        {
            SetText();
        }

        public void OnClicked()
        {
            RateUsManager.ShowRateUs(!RateUsManager.RateUsIsVisible());
        }

        // Private functions

        void SetText()
        {
            if (RateUsManager.RateUsIsVisible())
            {
                text.text = "Hide Rating Windows";
            }
            else
            {
                text.text = "Show Rating Windows";
            }
        }
    }
}
