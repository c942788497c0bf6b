/*
 * Packs a click position as two floats, x then y, which ClickManager.OnData reads back in that
 * order.
 */
using UnityEngine;

public class ObjectCreatePackage : BasePackage {

   
    public ObjectCreatePackage(float x, float y) : base() {
        initWriter();
        this.writeFloat(x);
        this.writeFloat(y);
    }
   
    public override int getId() {
        return 1;
    }
}
