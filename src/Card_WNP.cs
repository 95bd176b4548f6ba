/*
 * `HePaiZhiQian` copies the second-to-last card's `Num` onto the last card, which fires that
 * card's change callback when the value differs. Both `HePaiOver` overloads only clear
 * `PokesTool.is_haveProCard`.
 */
using UnityEngine;

public class Card_WNP : IInterfaceCard, IInterfaceWNP
{
    public void HePaiOver()
    {
        PokesTool.is_haveProCard = false;
    }

    public void HePaiOver(Transform card)
    {
        PokesTool.is_haveProCard = false;
    }

    public void HePaiZhiQian(Transform zuihoucard,Transform daoshudiercard)
    {
      zuihoucard.GetComponent<CardUI>().card.Num= daoshudiercard.GetComponent<CardUI>().card.Num;
    }
}
