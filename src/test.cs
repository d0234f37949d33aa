using UnityEngine;

public class test : MonoBehaviour
{

    public TweenPosition tp;

	// Update is called once per frame
	void Update () {
        RaySphere();
	}

    void RaySphere()
    {
        RaycastHit hitinfo;
        // Casts a sphere of radius 10 forward up to 10 units; any "gold" collider hit sets
        // JoyEvent.isMagnetOn every frame it stays hit.
        if (Physics.SphereCast(this.transform.position, 10, this.transform.TransformDirection(Vector3.forward), out hitinfo, 10))
        {
            if (hitinfo.collider.tag == "gold")
            {
                JoyEvent.isMagnetOn = true;
            }
        }
    }
}
