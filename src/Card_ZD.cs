/*
 * `HePaiOver` clears `PokesTool.is_haveProCard` and calls `DestoryLine` on the card's parent
 * `LineManager`; `HePaiZhiQian` does nothing.
 */
using UnityEngine;

public class Card_ZD : IInterfaceCard,IInterfaceZD
{
    public void HePaiOver(Transform card)
    {
        PokesTool.is_haveProCard = false;
        card.GetComponentInParent<LineManager>().DestoryLine();
    }

    public void HePaiZhiQian(Transform zuihoucard, Transform daoshudiercard)
    {
        
    }
}
