/*
 * Makes a collectible follow the target car once isMove is set, damping it toward 7 units ahead of
 * the car in z and toward the car's x, shifted by -1 when isLeft and +1 when isRight. It spins
 * while rendered. When it falls within 3 units ahead of the car in z, it is destroyed and
 * Recordgold is called. It is also destroyed in any state other than start, restart and dead, and
 * 10 seconds after going off screen.
 */
using UnityEngine;

public class testGold : MonoBehaviour
{ 
    private Transform pos;
    public AnimationCurve ac;
    public GameObject player;
    public bool isMove;
    /// <summary>
    /// SmoothDamp updates these through ref on every step, so each axis keeps its own velocity
    /// between calls.
    /// </summary>
    private float velocityx = 0.0F;
    private float velocityz = 0.0F;
    private int speed = 10;
    /// <summary>
    /// The short x time brings the coin into the car's lane quickly, while z follows over about a
    /// second.
    /// </summary>
    private float snapTimex = 0.2f;
    private float snapTimez = 1f;

	// Use this for initialization
	void Start () 
	{
        player = UIEvent.m_UIevent._TargetCar.gameObject;
        pos = this.transform;
    }
	
	void FixedUpdate ()
    {
        if (GameState.m_currentState == GameState._currentState.GameStart)
        {
            Transform targetcar = UIEvent.m_UIevent._TargetCar;
            if (isMove)
            {
                if (targetcar.GetComponent<CarControl>().isLeft)
                {
                    float z1 = Mathf.SmoothDamp(this.gameObject.transform.position.z, targetcar.position.z + 7, ref velocityz, snapTimez);
                    float x1 = Mathf.SmoothDamp(this.gameObject.transform.position.x, targetcar.position.x - 1, ref velocityx, snapTimex);
                    this.gameObject.transform.position = new Vector3(x1, 0.7f, z1);
                }
                else if (targetcar.GetComponent<CarControl>().isRight)
                {
                    float z1 = Mathf.SmoothDamp(this.gameObject.transform.position.z, targetcar.position.z + 7, ref velocityz, snapTimez);
                    float x1 = Mathf.SmoothDamp(this.gameObject.transform.position.x, targetcar.position.x + 1, ref velocityx, snapTimex);
                    this.gameObject.transform.position = new Vector3(x1, 0.7f, z1);
                }
                else
                {
                    float z1 = Mathf.SmoothDamp(this.gameObject.transform.position.z, targetcar.position.z + 7, ref velocityz, snapTimez);
                    float x1 = Mathf.SmoothDamp(this.gameObject.transform.position.x, targetcar.position.x, ref velocityx, snapTimex);
                    this.gameObject.transform.position = new Vector3(x1, 0.7f, z1);
                }
                // For example, a coin at z 20 is collected once the car's z goes above 17.
                if (this.gameObject.transform.position.z < targetcar.position.z + 3f)
                {
                    Destroy(this.gameObject);
                    // Destroy takes effect after this step, so the lines below still run.
                    isMove = false;
                    JoyEvent.m_joyevent.Recordgold();

                }


            }
        }
        // This sits outside the GameStart block, so it is checked every step whatever isMove
        // holds.
        if(GameState.m_currentState != GameState._currentState.GameStart && GameState.m_currentState != GameState._currentState.GameRestart && GameState.m_currentState != GameState._currentState.Dead)
        {
            Destroy(this.gameObject);
        }
    }
    void OnWillRenderObject()
    {
        // Turns 5 degrees about local z per render callback, so the spin speed follows how often
        // the object is drawn.
        pos.Rotate(Vector3.forward * 5f, Space.Self);
        
    }
    void OnBecameInvisible()
    {
        Destroy(this.gameObject, 10);
    }
}
