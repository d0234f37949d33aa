using UnityEngine;

/// <summary>
/// Removes this prop once the target car is more than m_distance plus 10 units ahead of it on z,
/// and clears the AI spawner's specialLocation.
/// </summary>
public class propsAreaDestroy : MonoBehaviour
{
    public Transform player;
    public float m_distance;
	// Use this for initialization
	void Start ()
    {
	}
	
	void FixedUpdate ()
    {
        if (GameState.m_currentState == GameState._currentState.GameStart)
        {
            player = UIEvent.m_UIevent._TargetCar;
            if(player.transform.position.z - this.transform.position.z - 10 >= m_distance)
            {
                produceAICar.getInstance().specialLocation = 0;
                Destroy(this.gameObject);
            }
        }
	}


    void OnCollisionEnter(Collision other)
    {
        if(other.collider.tag == "Player")
        {
            SwitchAchevement.achievement(12);
        }
    }
}
