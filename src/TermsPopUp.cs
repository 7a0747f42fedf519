/*
 * On acceptance, this popup shows the splash screen's button, marks the terms accepted, writes
 * that flag to disk and hides itself.
 */
using Zenbedor.UI;
using UI.Screens;

public class TermsPopUp: Popup
{
    public bool accepted;  
    public override void Initialize()
    {
        base.Initialize();
    }
    public void AcceptTerms()
    {
        GetEntity<SplashScreen>().ShowButton();
        accepted = true;
        // accepted must be set first, because SaveTerm reads the flag from this popup.
        TermsSaveSystem.SaveTerm(this);
        Hide();
    }
}
