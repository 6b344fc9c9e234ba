/*
 * Turns touches into panning, pinch zoom and tap-to-place for an orthographic camera; Update runs
 * only UpdateTouch. _status goes to DOWN on a new touch, to SCROLL once a finger moves THRESHOLD
 * pixels, and to ZOOM with two fingers. _oldTouchPositions holds last frame's finger positions,
 * with slot 1 set only while pinching. Lifting all fingers while still DOWN raycasts the touch
 * point and hands it to TestLobbyUI.AddUnit.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.EventSystems;
using game;
using stage;

public class TestLobbyCamera : MonoBehaviour {

	Vector2 _oldTouchVector;
	float _oldTouchDistance;
	Vector2?[] _oldTouchPositions = { null, null };

	Vector3? _oldMousePosition;

	Camera _camera;
	float _orthographicSize;

	enum STATUS
	{
		NONE,
		DOWN,
		SCROLL,
		ZOOM
	};
	STATUS _status;

	/// <summary>
	/// Set in Start to one hundredth of the screen width, e.g. 10.8 pixels on a 1080-pixel-wide
	/// screen.
	/// </summary>
	float THRESHOLD;

	private const float CAM_MIN_X = -40.0f;
	private const float CAM_MAX_X = 69.0f;
	private const float CAM_MIN_Z = -57.0f;
	private const float CAM_MAX_Z = 25.0f;

	Vector3 _unitPos = default(Vector3);

	void Start () {
		_camera = GetComponent<Camera>();
		// Starting size, kept as the upper limit for pinch zoom.
		_orthographicSize = _camera.orthographicSize;
		_status = STATUS.NONE;

		THRESHOLD = Screen.width / 100.0f;
	}
	
	void Update () {
		UpdateTouch();
	}

	void UpdateMouse() {
		// mouse up
		if (!Input.GetMouseButton(0))
		{
			if( _status == STATUS.DOWN) {
				if (GetMousePosition((Vector3)_oldMousePosition, out _unitPos))
				{
					SceneSingleton<TestLobbyUI>.Instance.AddUnit(_unitPos);
				}
			}

			_oldMousePosition = null;
			_status = STATUS.NONE;
			return;
		}

		if (EventSystem.current.IsPointerOverGameObject())
			return;

		if (_oldMousePosition == null)
		{
			var mousePos = Input.mousePosition;
			_oldMousePosition = mousePos;
			_status = STATUS.DOWN;
		}
		else
		{
			var mousePos = Input.mousePosition;
			if (_status == STATUS.DOWN) {
				if ( (mousePos - (Vector3)_oldMousePosition).magnitude < THRESHOLD )
					return;
			}

			transform.position += transform.TransformDirection((Vector3)((_oldMousePosition - mousePos) * _camera.orthographicSize / _camera.pixelHeight * 2f));

			float clampX = Mathf.Min( Mathf.Max(transform.position.x, CAM_MIN_X), CAM_MAX_X);
			float clampZ = Mathf.Min( Mathf.Max(transform.position.z, CAM_MIN_Z), CAM_MAX_Z);
			transform.position = new Vector3( clampX, transform.position.y, clampZ);

			_oldMousePosition = mousePos;
			_status = STATUS.SCROLL;
		}
	}

	void UpdateTouch()
	{
		// touch up
		if (Input.touchCount == 0)
		{
			if( _status == STATUS.DOWN) {
				// Slot 0 still holds the touch-down point, since DOWN ends as soon as the finger
				// moves THRESHOLD away.
				if (GetMousePosition((Vector3)(_oldTouchPositions[0] ?? default(Vector3)), out _unitPos))
				{
					SceneSingleton<TestLobbyUI>.Instance.AddUnit(_unitPos);
				}
			}

			_oldTouchPositions[0] = null;
			_oldTouchPositions[1] = null;
			_status = STATUS.NONE;
		}

		// scroll
		else if (Input.touchCount == 1)
		{
			if ( EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId) || Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
				return;

			// Re-anchors on a new touch or right after a pinch; after a pinch the state becomes
			// SCROLL, so lifting the last finger is not taken as a tap.
			if (_oldTouchPositions[0] == null || _oldTouchPositions[1] != null)
			{
				_status = (_oldTouchPositions[1] == null) ? STATUS.DOWN : STATUS.SCROLL;
				_oldTouchPositions[0] = Input.GetTouch(0).position;
				_oldTouchPositions[1] = null;
			}
			else
			{
				var touch = Input.GetTouch(0).position;
				if (_status == STATUS.DOWN) {
					if ( (touch - (Vector2)_oldTouchPositions[0]).magnitude < THRESHOLD )
						return;
				}

				// Converts the pixel delta to world units: the view spans 2 × orthographicSize
				// units over pixelHeight pixels, so with size 10 and 1000 pixels a 50-pixel drag
				// moves 1 unit, against the drag direction.
				transform.position += transform.TransformDirection((Vector3)(Vector2)((_oldTouchPositions[0] - touch) * _camera.orthographicSize / _camera.pixelHeight * 2f));

				float clampX = Mathf.Min( Mathf.Max(transform.position.x, CAM_MIN_X), CAM_MAX_X);
				float clampZ = Mathf.Min( Mathf.Max(transform.position.z, CAM_MIN_Z), CAM_MAX_Z);
				transform.position = new Vector3( clampX, transform.position.y, clampZ);

				_oldTouchPositions[0] = touch;
				_status = STATUS.SCROLL;
			}
		}

		// zoom
		else
		{
			_status = STATUS.ZOOM;

			// The first pinch frame only records both positions and their distance.
			if (_oldTouchPositions[1] == null)
			{
				_oldTouchPositions[0] = Input.GetTouch(0).position;
				_oldTouchPositions[1] = Input.GetTouch(1).position;
				_oldTouchVector = (Vector2)(_oldTouchPositions[0] - _oldTouchPositions[1]);
				_oldTouchDistance = _oldTouchVector.magnitude;
			}
			else
			{
				Vector2[] newTouchPositions =
				{
					Input.GetTouch(0).position,
					Input.GetTouch(1).position
				};
				Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
				float newTouchDistance = newTouchVector.magnitude;

				// Size scales by old over new finger distance: spreading from 100 to 200 pixels
				// halves it. The cap stops it from passing the starting size.
				_camera.orthographicSize = Mathf.Min(_camera.orthographicSize * (_oldTouchDistance/newTouchDistance), _orthographicSize);

				_oldTouchPositions[0] = newTouchPositions[0];
				_oldTouchPositions[1] = newTouchPositions[1];
				_oldTouchVector = newTouchVector;
				_oldTouchDistance = newTouchDistance;
			}
		}
	}

	/// <summary>
	/// Casts from Camera.main with layer mask 256. A hit returns its point at y = 0, and a miss
	/// returns false and the zero vector.
	/// </summary>
	bool GetMousePosition( Vector3 input, out Vector3 res ) {
		var ray = Camera.main.ScreenPointToRay( input );

		RaycastHit hit;
		if (!Physics.Raycast(ray, out hit, float.PositiveInfinity, 256))
		{
			res = Vector3.zero;
			return false;
		}
		res = hit.point;
		res.y = 0.0f;
		return true;
	}
}
