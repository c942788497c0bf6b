/*
 * Hands a package's serialized bytes to GameCenterMultiplayer for sending to all peers.
 */
using UnityEngine;

public class NetwrokManager {

    public static void send(BasePackage pack) {


        GameCenterMultiplayer.instance.SendDataToAll(pack.getBytes(),0);
    }
}
