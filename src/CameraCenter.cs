/*
 * Slides the camera along z so it trails the target at offset dis, while the game is started or
 * dead; otherwise the target is cleared and fetched again from UIEvent.
 */
using UnityEngine;

public class CameraCenter : MonoBehaviour
{
    //主角羊车
    public Transform _Target;
    //相机
    Transform _Transform;
    //相机和主角保持的距离 X\Z
    public float dis;


    // Use this for initialization
    void Start()
    {
        _Transform = transform;
    }

    void FixedUpdate()
    {
        if (GameState.m_currentState == GameState._currentState.GameStart || GameState.m_currentState == GameState._currentState.Dead)
        {
            if (_Target == null)
            {
                // The camera does not move on the frame the target is picked up, only from the
                // next one.
                _Target = UIEvent.m_UIevent._TargetCar;
            }
            else
            {
                // Only z follows the target; for example, target z 10 with dis -5 puts the camera
                // at z 5.
                _Transform.position = new Vector3(_Transform.position.x, _Transform.position.y, _Target.position.z + dis);
            }
        }
        else
        {
            _Target = null;
        }
    }
}
