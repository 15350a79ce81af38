/*
 * In photo mode, joystick button 7 resets this object's rotation, and the d-pad turns it one
 * degree per frame around the world vertical axis.
 */
using UnityEngine;

public class RotarLuz : MonoBehaviour
{
	public void Update()
    {
        if (Camara.instancia.ModoFoto)
        {
            if (Input.GetKeyDown(KeyCode.Joystick1Button7))
			transform.rotation = Quaternion.Euler(new Vector3(160f, -25f, 0f));

			if (Input.GetAxis("dpad1_horizontal") > 0)
			{
				transform.Rotate(new Vector3(0, 1, 0), Space.World);	
			}
			else
			{
				if (Input.GetAxis("dpad1_horizontal") < 0)
					transform.Rotate(new Vector3(0, -1, 0), Space.World);
			}
        }
	}
}
