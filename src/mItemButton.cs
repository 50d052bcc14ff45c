/*
 * A shop row that keeps the rod ID given by mItemSelector and passes it, or an ID supplied by the
 * button itself, to SeletedRod, which saves it as the selected rod.
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.Managers;

public class mItemButton : MonoBehaviour
{
    private int id;
    public Image RodImage;
    public Text classLevel;
    public Text rodTension;
    public Text rodName;

    private AudioSource btnClick;
    void Start()
    {
        
    }
    
    public void SetID(int _id)
    {
        id = _id;
    }

    public void SelectRod()
    {
        mItemSelector.instance.SeletedRod(id);
    }
    public void SelectRodButtonOffer(int _id)
    {
        mItemSelector.instance.SeletedRod(_id);
    }
    
}
