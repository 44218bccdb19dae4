/*
 * Forwards an email button click to RateUsManager.SendEmail.
 */
using UnityEngine;
using TalroDor.VSRATE;

namespace TalroDor.VSRATE
{
    public class ButtonSendEmail : MonoBehaviour
    {
        public void OnClikedSendEmail()
        {
            RateUsManager.SendEmail();
        }
    }
}
