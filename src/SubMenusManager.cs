/*
 * Remembers a HUD object to switch on later. SetHud must be called before EnableHud.
 */
using UnityEngine;

public class SubMenusManager : SingeltonBase<SubMenusManager>
{
    GameObject hud;

    public void SetHud(GameObject hud)
    {
        this.hud = hud;
    }

    public void EnableHud()
    {
        hud.SetActive(true);
    }
}
