/*
 * Static calls act through the one instance that Awake registers, so Awake must have run before
 * any of them is called. Showing and hiding sets the window active or inactive, and visibility is
 * read back from its activeSelf. Opening the store page or a mailto address hides the window
 * afterwards.
 */
using UnityEngine;

namespace TalroDor.VSRATE
{
    /// <summary>
    /// Shows and hides the rate-us window and opens the store page or a support e-mail.
    /// </summary>
    public class RateUsManager : MonoBehaviour
    {
        public static RateUsManager instance;

        public GameObject rateUsWindow;
        public string rateUsURL;
        public string supportEmail;

        private void Awake()
        {
            instance = this;
        }

        public static void ShowRateUsMessage()
        {
            ShowRateUs(true);
        }

        public static void ShowRateUs(bool show)
        {
            instance.rateUsWindow.SetActive(show);
        }

        public static bool RateUsIsVisible()
        {
            return instance.rateUsWindow.activeSelf;
        }

        public static void HideRateUsWindows()
        {
            ShowRateUs(false);
        }

        public static void OpenRateUsURL()
        {
            Application.OpenURL(instance.rateUsURL);
            HideRateUsWindows();
        }

        public static void SendEmail()
        {
            Application.OpenURL("mailto:" + instance.supportEmail);
            HideRateUsWindows();
        }
    }
}
