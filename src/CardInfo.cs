/*
 * Maps this object to its entry in the shared card table through cardIndex.
 */
using UnityEngine;
using ZalveNix;

public class CardInfo : MonoBehaviour {

    public int cardIndex;

    public Card GetCard()
    {
        return CardStore.Instance.cards[cardIndex];
    }	
}
