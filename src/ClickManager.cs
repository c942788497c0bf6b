/*
 * Syncs clicks between peers: a local left click spawns a green sphere at the world point and
 * sends its x and y, and each received package is read back as two floats to spawn a red sphere.
 */
using UnityEngine;

public class ClickManager : MonoBehaviour {


	// Use this for initialization
    void Awake() {
        GameCenterMultiplayer.instance.addEventListener("data_recived", OnData);
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetMouseButtonDown(0)) {
            Vector3 clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Same depth of 1 as the spheres built from received data.
            clickPos.z = 1;


            PTPGameController.instance.createGreenSphere(clickPos);

            ObjectCreatePackage pack = new ObjectCreatePackage(clickPos.x, clickPos.y);
                   
            pack.send();
        }
	}

    void OnData(CEvent e) {

        GameCenterDataPackage gameStatPackage = e.data as GameCenterDataPackage;

        ByteByffer buffer = new ByteByffer(gameStatPackage.buffer);

        Vector3 clickPos = new Vector3(0, 0, 1);

        clickPos.x = buffer.readFloat();
        clickPos.y = buffer.readFloat();        

        PTPGameController.instance.createRedSphere(clickPos);
    }
}
