/*
 * On entering a trigger, compares the angle of the offset to the other object from the z axis with
 * that object's x/z scale diagonal, then logs whether it was hit from above, below, left or right.
 */
using UnityEngine;

public class CheckCollideDirection : MonoBehaviour
{

    Collider collider2;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        Vector3 _othervec = other.gameObject.transform.position;
        Vector3 _selfVec = gameObject.transform.position;
        Vector3 _betweenVec = _selfVec - _othervec;
        // For scale x 1 and z 1, this gives about 0.785 radians.
        float _otherVecR = Mathf.Atan(other.gameObject.transform.localScale.x / other.gameObject.transform.localScale.z);
        // If both offsets are zero, the ratio is NaN and the comparison fails, so LEFT or RIGHT is
        // logged.
        float _selfBetweenOtherR = Mathf.Atan(Mathf.Abs(_betweenVec.x / _betweenVec.z));
        Debug.Log("other_radian:" + _otherVecR + " selfBetweenOtherRadian:" + _selfBetweenOtherR);
        if (_betweenVec.x > 0)
        {
            // For an offset of (1, 0, 3), atan(1/3) is about 0.32, which is below 0.785, so the z
            // sign decides: UP.
            if (_otherVecR > _selfBetweenOtherR)
            {
                if (_betweenVec.z > 0)
                {
                    Debug.Log( "UP~~~~");
                }
                else
                {
                    Debug.Log("DOWN~~~~");
                }
            }
            else
            {
                //right
                Debug.Log("RIGHT");
            }

        }
        else
        {
            if (_otherVecR > _selfBetweenOtherR)
            {
                if (_betweenVec.z > 0)
                {
                    Debug.Log("UP~~~~");
                }
                else
                {
                    Debug.Log("DOWN~~~~");
                }
            }
            else
            {
                //left
                Debug.Log("LEFT");
            }
            
        }
    }
}
