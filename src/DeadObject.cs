/*
 * Keeps a hidden physics copy of a thrown object and swaps it in when the unit dies. Awake builds
 * the copy with a Rigidbody and BoxCollider. OnDie places the copy at the original's pose, hides
 * the original and pushes the copy with an impulse. The other methods need Awake to have been
 * given a non-null object first.
 */
using UnityEngine;

public class DeadObject
{
    /// <summary>
    /// 投影物
    /// </summary>
    GameObject _throwObject = null;

    /// <summary>
    /// 死体
    /// </summary>
    GameObject _deadObj = null;

    /// <summary>
    /// 死体のリジッドボディ
    /// </summary>
    Rigidbody _rb = null;


    public DeadObject()
    {
    }

    public void Awake(GameObject throwObject)
    {
        if (throwObject != null)
        {
            _throwObject = throwObject;
            _deadObj = GameObject.Instantiate(_throwObject);
            _rb = _deadObj.AddComponent<Rigidbody>();
            _rb.mass = 1.0f;
            _deadObj.AddComponent<BoxCollider>();
            _deadObj.SetActive(false);
        }
    }

    public void OnInit()
    {
        _throwObject.SetActive(true);
        _deadObj.SetActive(false);
    }

    public void OnDie(Vector3 position, int unitId)
    {
        // The force point is the unit's position plus one of eight offsets chosen from unitId; for
        // unitId 1, 137 % 8 = 1, which gives an offset of (0, 0, 10).
        var forcePos = DiePos.Get(position, unitId);
        _deadObj.SetActive(true);
        _deadObj.transform.position = _throwObject.transform.position;
        _deadObj.transform.rotation = _throwObject.transform.rotation;
        // Instantiate with no parent puts the copy at the scene root, so copying the original's
        // world scale into localScale gives it the same on-screen size.
        _deadObj.transform.localScale = _throwObject.transform.lossyScale;
        _throwObject.SetActive(false);
        _rb.AddExplosionForce(10.0f, forcePos, 0.0f, 15.0f, ForceMode.Impulse);
    }

    /// <summary>シーンからユニットインスタンスを破棄する直前に呼ばれる処理</summary>
	public void OnDestroyUnit()
    {
        _deadObj.SetActive(false);
    }


}
