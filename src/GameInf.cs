/*
 * Static line and card limits plus color tables. `num_color` maps each power of two from 2 up to
 * `Maxnum` (2048) to a color; `X123_Mup` holds keys 1 through 9 and `leve` keys 1 through 6. Every
 * color is built from 0..255 components divided by 255f into Unity's 0..1 range.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GameInf {
    public static int MAXLine = 5;
    /// <summary>
    /// `ReEventTrigger.OnEndDrag` compares a parent's child count with this value plus one.
    /// </summary>
    public static int MAXCardInLine = 8;
    public static List<int> ToolsNum=new List<int>() { 1,2 };
    public static int appearCardnum = 3;
    public static int Maxnum = 2048;
    public static float Card_Size = 0.9f;
    public static Color TranshCanKuang_Change = Color.blue;
    /// <summary>
    /// An alpha of 255/255f gives 1, so this color is fully opaque.
    /// </summary>
    public static Color TranshCanKuang_Normal = new Color(67/255f, 67 / 255f, 67/255f, 255 / 255f);
    /// <summary>
    /// Only the eleven powers of two from 2 to 2048 are keys here; the indexer throws
    /// `KeyNotFoundException` for any other number.
    /// </summary>
    public static Dictionary<int,Color> num_color=new Dictionary<int, Color>()
    {
        {     2,new Color(253/255f, 202/255f, 168/255f, 255 / 255f) },
        {     4,new Color(153/255f, 233/255f,  89/255f, 255 / 255f) },
        {     8,new Color( 37/255f, 221/255f, 254/255f, 255 / 255f) },
        {    16,new Color(248/255f, 208/255f,  67/255f, 255 / 255f) },
        {    32,new Color(252/255f, 176/255f,  56/255f, 255 / 255f) },
        {    64,new Color(194/255f, 129/255f, 219/255f, 255 / 255f) },
        {   128,new Color(245/255f, 115/255f, 86/255f, 255 / 255f) },
        {   256,new Color( 98/255f, 145/255f, 252/255f, 255 / 255f) },
        {   512,new Color(249/255f,  87/255f, 148/255f, 255 / 255f) },
        {  1024,new Color( 31/255f, 186/255f, 100/255f, 255 / 255f) },
        {  2048,new Color(148/255f,  49/255f, 240/255f, 255 / 255f) }
    };
    public static Dictionary<int, Color> X123_Mup= new Dictionary<int, Color>()
    {
       {1,new Color(77/255f, 208/255f, 135/255f, 255/ 255f)},
       {2,new Color(98/255f, 145/255f, 253/255f, 255/ 255f)},
       {3,new Color(194/255f, 129/255f, 219/255f, 255/ 255f)},
       {4,new Color(246/255f, 115/255f,  87/255f, 255 /255f)},
       {5,new Color(245/255f,  202/255f, 61/255f, 255/ 255f)},
       {6,new Color(255/255f, 182/255f, 67/255f, 255/ 255f)},
       {7,new Color(38/255f, 221/255f, 255/255f, 255/ 255f)},
       {8,new Color(180/255f, 234/255f, 138/255f, 255/ 255f)},
       {9,new Color(240/255f, 222/255f, 202/255f, 255/ 255f)}
    };
    public static Dictionary<int, Color> leve = new Dictionary<int, Color>()
    {
       {1,new Color(255/255f, 212/255f, 49/255f, 255/ 255f)},
       {2,new Color(245/255f, 128/255f, 87/255f, 255/ 255f)},
       {3,new Color(249/255f, 79/255f, 79/255f, 255/ 255f)},
       {4,new Color(194/255f,129/255f,219/255f, 255/ 255f)},
       {5,new Color(104/255f, 167/255f,245/255f, 255/ 255f)},
       {6,new Color(131/255f, 205/255f,72/255f, 255/ 255f)}
    };

   
}
