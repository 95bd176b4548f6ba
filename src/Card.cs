/*
 * Holds a card's numeric value and a separate prop number that starts at -1. Setting `Num` to a
 * different value invokes `CardChangCalback` if it is set; assigning the same value does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Card {
    private int num;
    private int PropNum = -1;
    public Card()
    {

    }
    public int Num
    {
        get
        {
            return num;
        }
        set
        {
            if (num != value)
            {
                num = value;
                if(CardChangCalback!=null)
                    CardChangCalback();
            }
        }
    }
    public int GetPropNum
    {
        get
        {
            return PropNum;
        }
        set
        {
            if (PropNum != value)
            {
                PropNum = value;
            }
        }

    }
    public CardCheng CardChangCalback;
}
