/*
 * Links a bingo slot object to its BingoTarget; index starts at -1.
 */
using UnityEngine;
using LitJson;

public class BingoChild : MonoBehaviour
{
    public BingoTarget bingoParent;
    public int index = -1;
}
