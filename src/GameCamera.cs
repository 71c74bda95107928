/*
 * Moves the camera vertically with a target object, only while the game is running.
 */
using System;
using UnityEngine;

public class GameCamera : MonoBehaviour
{
    public GameObject targetObject;
    public float smoothSpeed;
    private float targetPosition;
    private float deltaPosition;

    void Start()
    {
        smoothSpeed *= Screen.height / 1920f;
        // The target's starting y; the camera's y becomes the target's y minus this value, so a
        // start of 3 and a current y of -7 give a camera y of -10.
        deltaPosition = targetObject.transform.position.y;
    }

    void LateUpdate()
    {
        if (GameController.i.GetGameState().Equals(GameController.GameState.Running))
        {
            targetPosition = targetObject.transform.position.y + (deltaPosition * -1f);
            transform.position = new Vector3(transform.position.x, targetPosition, transform.position.z);
        }   
    }
}
