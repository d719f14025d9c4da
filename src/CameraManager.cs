/*
 * Follows the role: SetTargetPosition gives the point that Update eases m_Transform toward.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public Transform m_Transform;

    private float m_FollowSpeed = 5f;

    private Vector3 m_TargetPosition;

    public void Init()
    {
        m_TargetPosition = m_Transform.localPosition;
    }

    public void SetTargetPosition(Vector3 pos)
    {
        m_TargetPosition = pos;
    }

    void Update()
    {
        m_Transform.localPosition = Vector3.Lerp(m_Transform.localPosition, m_TargetPosition, m_FollowSpeed * Time.deltaTime);
    }
}
