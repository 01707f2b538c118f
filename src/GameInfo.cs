/*
 * Empty class with no members; it holds no state.
 */
using UnityEngine;

public class GameInfo
{

}
