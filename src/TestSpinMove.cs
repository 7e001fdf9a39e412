/*
 * Button handler that starts the spin object's move only when it is not already moving.
 */
using UnityEngine;

public class TestSpinMove : MonoBehaviour {

    public SpinMove spinObj;
    public spinPointMove spinPoint;

	public void ClickBtnSpin()
    {
        if(spinObj.IsMove())
        {
            return;
        }
        spinObj.StartMove();
    }
}
