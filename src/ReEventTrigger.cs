/*
 * An `EventTrigger` for card objects that coordinates drag and drop through the static `PokesTool`
 * state. Pointer down outside a `Cards` parent snapshots the sibling card texts. Dragging makes
 * the object follow the pointer and, for children of `NewCards`, records it in
 * `PokesTool.MoveCard`. A drop that `PokesTool.Is_CanSet` accepts snapshots the target line,
 * reparents the dragged card into that line's `Cards` child, sets it `Idle` and calls
 * `LineManager.Begin_Hepai`.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class ReEventTrigger : EventTrigger {

    // Use this for initialization
    void Start ()
    {
       

    }

    public override void OnDrop(PointerEventData eventData)
    {
        if (PokesTool.Is_CanSet(this.transform))
        {
            // The snapshot is taken before the card is reparented, so it records the line as it
            // was before this drop.
            CunCheXiaoCard();
            if (GetComponentInParent<UI_Game>().GetCheXiaoNum > 0)
            {
                GetComponentInParent<UI_Game>().CheXiaoImageDeal(2);
            }
            // Fetched before the reparenting so `Begin_Hepai` runs on the line this trigger
            // belongs to.
            LineManager lineManager = transform.GetComponentInParent<LineManager>();
            if (PokesTool.MoveCard != null)
            {
                PokesTool.MoveCard.GetComponent<CardUI>().ChangeFatherTran(this.transform.parent.Find("Cards"));

                PokesTool.MoveCard.GetComponent<CardUI>().MState = CardState.Idle;
                // Cleared so the trash-bin handlers and later drops no longer see a card in
                // flight.
                PokesTool.MoveCard = null;
            }
            lineManager.Begin_Hepai();
        }
    }
    /// <summary>
    /// Replaces `PokesTool.CheXiaoUse` with this line's name followed by the text of each child of
    /// its `Cards` object, starting at index 1; child 0 is skipped. A `Cards` object with 3
    /// children yields the name plus 2 texts.
    /// </summary>
    public void CunCheXiaoCard()
    {
        PokesTool.CheXiaoUse.Clear();
        PokesTool.CheXiaoUse.Add(this.transform.parent.name);
        Transform Cardsfather = transform.parent.Find("Cards");
        for (int i = 1; i < Cardsfather.childCount; i++)
        {
            PokesTool.CheXiaoUse.Add
                (Cardsfather.GetChild(i).Find("Text").GetComponent<TextMeshProUGUI>().text);
        }
    }
    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        Vector3 anchesPos = UIMgr.Instance().transform.GetComponent<RectTransform>().rect.size * 0.5f;
        transform.position = UIMgr.Instance().transform.TransformPoint
            (UIMgr.Instance().MousePosition
            - anchesPos)
            + new Vector3(0, 70, 0);
        // Turning off `raycastTarget` lets pointer raycasts, and so the drop, reach the object
        // under the dragged card instead of the card itself; `OnEndDrag` turns it back on.
        transform.GetComponent<Graphic>().raycastTarget = false;
        if (transform.parent.name == "NewCards")
        {
            PokesTool.MoveCard = transform;
        }

        PokesTool.is_move = false;

    }




    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        transform.GetComponent<Graphic>().raycastTarget = true;
        // With the default `MAXCardInLine` of 8, this fires when the parent holds 9 children, and
        // then disables the last child's `ReEventTrigger_Top`.
        if (transform.parent.childCount == GameInf.MAXCardInLine + 1)
        {
            Debug.Log(transform.parent.childCount);
            transform.parent.GetChild(transform.parent.childCount - 1).GetComponent<ReEventTrigger_Top>().enabled = false;
            
        }
        PokesTool.MoveCard = null;
        PokesTool.is_move = false;
    }
    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        // Only targets whose grandparent is named `SetCards` react. The `Cards` sibling must have
        // at least one child, since its last child is what gets passed to `LineManager`.
        if (transform.parent.parent.name == "SetCards")
        {
            Transform Cardsfather = transform.parent.Find("Cards");
            Transform lastto = Cardsfather.GetChild(Cardsfather.childCount - 1);
            lastto.GetComponentInParent<LineManager>().ChangePaiKuang_Enter(lastto);
        }
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        if (transform.parent.parent.name == "SetCards")
        {
            Transform Cardsfather = transform.parent.Find("Cards");
            Transform lastto = Cardsfather.GetChild(Cardsfather.childCount - 1);
            lastto.GetComponentInParent<LineManager>().ChangePaiKuang_Exit(lastto);
        }
        
    }



    public override void OnPointerDown(PointerEventData eventData)
    {
        // Pointer down on an object inside a `Cards` parent is ignored entirely, including the
        // base handler.
        if (transform.parent.name == "Cards")
        {
            return;
        }
        base.OnPointerDown(eventData);
        Transform Cardsfather = transform.parent;
        // Replaces the previous snapshot with the texts of this object's siblings from index 1 on.
        PokesTool.chexiaoyongNewCards.Clear();
        for (int i = 1; i < Cardsfather.childCount; i++)
        {
            PokesTool.chexiaoyongNewCards.Add
                (Cardsfather.GetChild(i).Find("Text").GetComponent<TextMeshProUGUI>().text);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        // Moves the object back to `CardManager.instance.lastcard_loc` on every release, whether
        // or not a drop happened, then calls `ChangeEachLineLatKuang` on the game UI's
        // `TopLineManager`.
        transform.position = CardManager.instance.lastcard_loc;
        UIMgr.Instance().GetUI("UI_Game").GetComponentInChildren<TopLineManager>().ChangeEachLineLatKuang();
    }
}
