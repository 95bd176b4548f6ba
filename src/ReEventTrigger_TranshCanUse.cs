/*
 * Drop target for the card currently held in `PokesTool.MoveCard`. While a card is in flight,
 * entering swaps the `Kuang` frame for `HongKuang` and hides the card; exiting restores both
 * frames and reshows the card. A drop decrements `UI_Game.HowMangDropLefte`, marks the card
 * `Delete`, clears the drag state, has `NewCardLineManager` create a new card and calls
 * `NoAdFillIn`.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ReEventTrigger_TranshCanUse : EventTrigger {

    public override void OnDrop(PointerEventData eventData)
    {
        // A drop with no card from NewCards (PokesTool.MoveCard is null) is ignored.
        UI_Game ui = GetComponentInParent<UI_Game>();
        Transform NewCards = GetComponentInParent<UI_Game>().transform.Find("NewCards");
        base.OnDrop(eventData);
        if (PokesTool.MoveCard == null)
        {
            return;
        }
        GetComponentInParent<UI_Game>().HowMangDropLefte--;
        transform.Find("HongKuang").gameObject.SetActive(false);
        transform.Find("Kuang").gameObject.SetActive(true);
        PokesTool.MoveCard.GetComponent<CardUI>().MState = CardState.Delete;
        PokesTool.MoveCard = null;
        PokesTool.is_move = false;
        NewCardLineManager.instance.CreatNewCard();
        ui.NoAdFillIn();
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        // Enter is ignored completely while `PokesTool.is_changefather` is set.
        if (PokesTool.is_changefather == false)
        {
            base.OnPointerEnter(eventData);
            if (PokesTool.MoveCard != null)
            {
                transform.Find("Kuang").gameObject.SetActive(false);
               transform.Find("HongKuang").gameObject.SetActive(true);

                
                PokesTool.MoveCard.gameObject.SetActive(false);
            }
        }
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        if (PokesTool.MoveCard != null)
        {
            // `OnDrag` switched raycasts off on the card, so exit turns them back on together with
            // reactivating it.
            PokesTool.MoveCard.GetComponent<Graphic>().raycastTarget = true;
            PokesTool.MoveCard.gameObject.SetActive(true);
        }
        base.OnPointerExit(eventData);
        transform.Find("HongKuang").gameObject.SetActive(false);
        transform.Find("Kuang").gameObject.SetActive(true);
    }
   
}
