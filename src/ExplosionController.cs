/*
 * Spawns one pooled bomb crater on the first physics step after the object is enabled. It then
 * swaps its update delegate to a no-op, so each enable gives at most one crater.
 */
using System;
using UnityEngine;

public class ExplosionController : MonoBehaviour
{
    public GameObject _bombCrater;

    private ExplosionController.UPDATE_DLG _update;

    private void OnEnable()
    {
        // Setting the delegate here means a pooled object that is enabled again spawns another
        // crater.
        this._update = new ExplosionController.UPDATE_DLG(this.UpdateOnce);
    }

    private void FixedUpdate()
    {
        this._update();
    }

    private void UpdateOnce()
    {
        if (this._bombCrater != null)
        {
            // Y is set to 0 so the crater lies on the ground under the explosion.
            Vector3 groundPos = new Vector3(this.transform.position.x, 0.0f, this.transform.position.z);
            MyPool.Instantiate(this._bombCrater, groundPos, Quaternion.identity).GetComponent<BombCraterController>().Init(1f);
        }
        this._update = new ExplosionController.UPDATE_DLG(this.UpdateEmpty);
    }

    private void UpdateEmpty()
    {
    }

    private delegate void UPDATE_DLG();
}
