/*
 * Switches an anti-gravity mode on or off. It sends the player and shooter objects an AntiG
 * message, swaps which of aG and G is active, and toggles two UI images. AGOning and AGOffing act
 * at once. AGA and OffAG only set flags, which FixedUpdate applies on the next physics step and
 * then clears.
 */
using UnityEngine;

public class AntiG : MonoBehaviour {
    public GameObject play;
    public GameObject shooter;
    public GameObject aG;
    public GameObject G;
    public GameObject Uiag;
    public GameObject UiagChild;
    bool aga;
    bool offag;
   public void AGOning()
    {
        play.SendMessage("AntiG", true);
        shooter.SendMessage("AntiG", true);
        aG.SetActive(false);
        G.SetActive(true);
        Uiag.GetComponent<UnityEngine.UI.Image>().enabled = true;
        UiagChild.GetComponent<UnityEngine.UI.Image>().enabled = true;
    }
    public void AGOffing()
    {
        play.SendMessage("AntiG", false);
        shooter.SendMessage("AntiG", false);
        aG.SetActive(true);
        G.SetActive(false);
        Uiag.GetComponent<UnityEngine.UI.Image>().enabled = false;
        UiagChild.GetComponent<UnityEngine.UI.Image>().enabled = false;
    }
    void FixedUpdate()
    {
        // Each request re-shows aG and refills the EnergyBar on UiagChild to 1100.
        if(aga)
        {
            aG.SetActive(true);
            UiagChild.GetComponent<EnergyBar>().valueCurrent=1100;
            aga = false;
        }
        if(offag)
        {
            // Unlike AGOffing, this path does not message the player object and does not
            // reactivate aG.
            shooter.SendMessage("AntiG", false);
            G.SetActive(false);
            Uiag.GetComponent<UnityEngine.UI.Image>().enabled = false;
            UiagChild.GetComponent<UnityEngine.UI.Image>().enabled = false;
            offag = false;
        }
    }
    void AGA(bool available)
    {
        aga = available;
    }
    void OffAG(bool off)
    {
        offag = off;
    }
    }
