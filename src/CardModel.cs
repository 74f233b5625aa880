/*
 * Holds a chosen card object and the ModelControl found under it; card is read through that
 * object's CardInfo on each access, not stored.
 */
using UnityEngine;
using ZalveNix;

public class CardModel
{
    GameObject _cardTarget;
    public GameObject cardTarget
    { 
        get { return _cardTarget; }
    }

    public Card card
    {
        get {
            if (_cardTarget)
            {
                return _cardTarget.GetComponent<CardInfo>().GetCard();
            }
            return null; 
        }
    }

    ModelControl _modelControl = null;
    public ModelControl modelControl
    {
        get { return _modelControl; }
    }

    public void UpdateWithTarget(GameObject target)
    {
        _cardTarget = target;
        if (target)
        {
            // GetComponentInChildren searches the target itself and its active children, so
            // modelControl may sit on either.
            _modelControl = target.GetComponentInChildren<ModelControl>();
        }
        else
        {
            _modelControl = null;
        }
    }

    /// <summary>
    /// Replaces modelControl without touching cardTarget, so after this call the two need not
    /// belong to the same object.
    /// </summary>
    public void UpdateModelControl(ModelControl modelControl)
    {
        _modelControl = modelControl;
    }
}
