/*
 * Spins its object around its own z axis at m_Speed degrees per second, reversed when m_Inv is
 * set. Time.deltaTime keeps this independent of frame rate, so a speed of 50 turns 50 degrees each
 * second.
 */
using UnityEngine;

public class PureRotate : MonoBehaviour
{
    Transform m_transform;
    public float m_Speed = 50;
    public bool m_Inv;

    void Start()
    {
        m_transform = transform;
    }

    void Update()
    {
        if (m_Inv)
        {
            m_transform.Rotate(-Vector3.forward * m_Speed * Time.deltaTime);
        }
        else
        {
            m_transform.Rotate(Vector3.forward * m_Speed * Time.deltaTime);
        }
    }
}
