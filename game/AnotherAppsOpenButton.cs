/*
 * A scroll-area button that first passes a parental control check. Then it logs a statistics
 * event, checks the internet connection and opens the publisher's store page. No failure callback
 * is passed, so nothing opens when the check fails.
 */
using ParentContol;
using UnityEngine;

public class AnotherAppsOpenButton : ScrollableAreaButton
{
    private string CytaVanPublisherURL
    {
        get
        {
            return "https://play.google.com/store/apps/dev?id=0000000000000000000&hl=ru";
        }
    }

    protected override void ButtonAction()
    {
        AbstractParentControl.StartControl(ParentControlSuccess);
    }

    private void ParentControlSuccess()
    {
        StatisticController.LogEvent("MOREAPPS",
                                     "show_moreapps", string.Empty, 0L);
        InternetConnection.CheckConnection(InternetSuccesses, null,
            InternetConnection.ConnectionLostMessage.transition);
    }

    private void InternetSuccesses()
    {
        Application.OpenURL(CytaVanPublisherURL);
    }
}
