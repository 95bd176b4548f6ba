/*
 * Keeps a private list of `Line` instances, which is empty on construction.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameMgr
{
    List<Line> gameLinwList = new List<Line>();
}
