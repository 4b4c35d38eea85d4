/*
 * Moves an object sideways at its belt's current pace once OnCompleteAnimation has supplied the
 * belt, then destroys it beyond x = ±12.
 */
using UnityEngine;

public class BeltObjectAnimator : MonoBehaviour
{
    private bool _shouldAnimate;
    private Belt _connectedLine;

    void Update()
    {
        if (_shouldAnimate)
        {
            Vector3 pos = gameObject.transform.position;
            float distance = Mathf.Lerp(0, _connectedLine.blockBounds, Time.smoothDeltaTime) * _connectedLine.BeltSpeed;
            // The direction depends on the belt's height: a belt above y = 0 sends the object
            // right, and any other belt sends it left.
            pos.x = (_connectedLine.transform.position.y > 0) ? pos.x + distance : pos.x - distance;
            gameObject.transform.position = pos;

            if (pos.x > 12f || pos.x < -12f)
            {
                Destroy(gameObject);
            }
        }
    }

    void OnCompleteAnimation(Belt connectedLine)
    {
        _connectedLine = connectedLine;

        Vector3 pos = gameObject.transform.position;
        // The object is set half a unit below the belt's z before movement starts.
        pos.z = _connectedLine.transform.position.z - 0.5f;
        gameObject.transform.position = pos;

        _shouldAnimate = true;
    }
}
