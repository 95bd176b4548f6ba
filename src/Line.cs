using System.Collections.Generic;
using UnityEngine;
//线信息
public class Line
{
    //最大牌数量
    private int maxCardNum;
    //牌集合
    private List<Card> cardLine = new List<Card>();
}
