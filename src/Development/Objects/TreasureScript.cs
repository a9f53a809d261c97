/*
 * A clickable treasure: clicking plays a cash sound, adds TreasureValue (100 by default) to the
 * player's money, spawns a "+$" label at its position and then destroys itself. Clicks are turned
 * off by shrinking the child collider to zero and turned back on by restoring the size captured in
 * Start.
 */
using UnityEngine;

public class TreasureScript : MonoBehaviour {

    int treasureValue = 100;
    public int TreasureValue
    {
        get { return treasureValue; }
        set { treasureValue = value; }
    }

    Vector3 size;
    void Start()
    {
        size = GetComponentInChildren<BoxCollider>().size;
    }
	
	public void ModelClicked(){
        Managers.Audio.Cash.Play();
		Managers.Player.Money += TreasureValue;
		GameObject info = (GameObject) Instantiate(Managers.Prefabs.infoTextBig);
        info.transform.position = transform.position + new Vector3(0, 0, 0);
		info.GetComponentInChildren<SpriteText>().Text = "+$" + TreasureValue;
		
		Destroy(gameObject);
	}
	
	public void MakeClickable() {
        GetComponentInChildren<BoxCollider>().size = size;
	}

    public void MakeNonClickable()
    {
        GetComponentInChildren<BoxCollider>().size = Vector3.zero;
	}
}
