/*
 * `HePaiOver` clears `PokesTool.is_haveProCard` and adds one to the parent `UI_Game`'s
 * `GetCheXiaoNum`. When that count is positive it shows `CheXiao` and hides `CanotCX`, then it
 * calls `CheXiaoImageDeal(1)`. `HePaiZhiQian` does nothing.
 */
using UnityEngine;

public class Card_CX : IInterfaceCX,IInterfaceCard
{
    public void HePaiOver(Transform card)
    {
        PokesTool.is_haveProCard = false;
        card.GetComponentInParent<UI_Game>().GetCheXiaoNum++;
        if (card.GetComponentInParent<UI_Game>().GetCheXiaoNum > 0)
        {
            card.GetComponentInParent<UI_Game>().CheXiao.gameObject.SetActive(true);
            card.GetComponentInParent<UI_Game>().CanotCX.gameObject.SetActive(false);
        }
        card.GetComponentInParent<UI_Game>().CheXiaoImageDeal(1);
    }

    public void HePaiZhiQian(Transform zuihoucard, Transform daoshudiercard)
    {
    }
}
