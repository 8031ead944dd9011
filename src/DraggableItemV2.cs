/*
 * Lets an object be dragged by mouse or by a tracked touch, optionally locked to one axis and
 * clamped inside a rectangle. OnPointerDown records the pointer id and the gap between object and
 * finger, then sets dragging. While dragging, Update moves the transform directly, or FixedUpdate
 * moves the Rigidbody2D when useRb2d is set. OnPointerUp clears dragging and, if the component is
 * enabled and auto reset is on, tweens back to the position captured in Start. The tween is kept
 * in t so a new press or reset kills a running return first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using DG.Tweening;

public class DraggableItemV2 : UnityEngine.EventSystems.EventTrigger {

	/// <summary>
	/// Horizontal keeps the current y and follows only the finger's x; Vertical keeps the current
	/// x.
	/// </summary>
	public enum DragType {
		Horizontal,
		Vertical,
		Both
	}

	// correct dragging if rectTransform has pivot and anchore points changed
	//		could not use useRB2d as well (there is no issue if set both false)
	public bool constrainPosition;
	public RectTransform constaintsRect;

	[System.NonSerialized]
	public UnityEvent DragStartedEvent = new UnityEvent();

	[System.NonSerialized]
	public UnityEvent DragEndedEvent = new UnityEvent();

	[System.NonSerialized]
	public bool dragging = false;

	public bool useRb2d = false;
	public bool canvasScreenSpace; // applys if useRb2d is false
	public bool supportMultiTouch = false;
	public DragType dragType = DragType.Both;
	/// <summary>
	/// Set once in Start; only its width and height are used, centred on constaintsRect's current
	/// position each frame.
	/// </summary>
	private Rect constrantsRect2 = Rect.zero;
	public bool autoResetPosOnRelease;
	public float autoResetDur = 1f;
	/// <summary>
	/// Taken as pos minus finger at press, so the grab point stays under the finger: object at
	/// (100,50), finger at (120,60) gives (-20,-10); finger at (200,60) then puts the object at
	/// (180,50).
	/// </summary>
	private Vector2 offset = Vector2.zero;
	/// <summary>
	/// Stays -1 until the first press.
	/// </summary>
	private int pointerId = -1;
	public AudioClip autoResetSound;
	public bool moveFrontOnDrag;

	Rigidbody2D		rb;
	Vector2			startPos;
	Camera _mainCam = null;

	Transform canvas;

	// ==============================

	Vector2 pos {
		get {
			if (canvasScreenSpace) {
				return mainCam.WorldToScreenPoint (transform.position);
			} else {
				return transform.position;
			}
		}
		set {
			if (canvasScreenSpace) {
				var p = mainCam.ScreenToWorldPoint (value);
				transform.position = new Vector3 (p.x, p.y);
			} else {
				transform.position = value;
			}
		}
	}

	Vector2 fingerPos {
		get {
			if (supportMultiTouch) {
				// If no touch has this id, Find returns a default Touch whose position is zero.
				return System.Array.Find (Input.touches, touch => touch.fingerId == pointerId).position;
			} else {
				return Input.mousePosition;
			}
		}
	}

	public Camera mainCam {
		get {
			if (_mainCam == null) {
				_mainCam = Camera.main;
			}
			return _mainCam;
		}
	}

	/// <summary>
	/// startPos captured here is the target of every later reset; with constrainPosition set, a
	/// GameObject named "Canvas" and constaintsRect must exist.
	/// </summary>
	void Start() {
		if (useRb2d) {
			rb = GetComponent<Rigidbody2D>();
		}

		if (constrainPosition) {
			canvas = GameObject.Find ("Canvas").transform;
			if (canvasScreenSpace) {
				constrantsRect2 = new Rect (constaintsRect.position / canvas.localScale.x, constaintsRect.sizeDelta);
			} else {
				constrantsRect2 = new Rect (constaintsRect.position, constaintsRect.sizeDelta * canvas.localScale);
			}
		}

		startPos = transform.position;
	}

	public void Disable() {
		enabled = false;
		// enabled is cleared first so this release ends dragging and raises DragEndedEvent without
		// starting the auto reset.
		OnPointerUp (null);
	}

	public void Enable() {
		enabled = true;
	}

	public void Update() {
		if (useRb2d == false) {
			if (dragging) {
				Vector2 realPos = Vector2.zero;

				switch (dragType) {
					case DragType.Both: {
						realPos = offset + fingerPos;
						break;
					}
					case DragType.Horizontal: {
						realPos = new Vector2 (offset.x + fingerPos.x, pos.y);
						break;
					}
					case DragType.Vertical: {
						realPos = new Vector2 (pos.x, offset.y + fingerPos.y);
						break;
					}
				}
					
				// Without constraints the position is applied unclamped and the clamping below is
				// skipped.
				if (constrainPosition == false) { // constraint rect not needed
					pos = realPos;
					return;
				}

				// constraint rect needed
				float x = 0;
				float y = 0;
				if (canvasScreenSpace) {
					// Bounds are the rect centre plus or minus half its size; centre x 0 and width
					// 4 clamp x to the range -2 to 2.
					x = Mathf.Clamp (realPos.x, constaintsRect.transform.position.x / canvas.localScale.x - constrantsRect2.width / 2, constaintsRect.transform.position.x / canvas.localScale.x + constrantsRect2.width / 2);
					y = Mathf.Clamp (realPos.y, constaintsRect.transform.position.y / canvas.localScale.x - constrantsRect2.height / 2, constaintsRect.transform.position.y / canvas.localScale.x + constrantsRect2.height / 2);
				} else {
					x = Mathf.Clamp (realPos.x, constaintsRect.transform.position.x - constrantsRect2.width / 2, constaintsRect.transform.position.x + constrantsRect2.width / 2);
					y = Mathf.Clamp (realPos.y, constaintsRect.transform.position.y - constrantsRect2.height / 2, constaintsRect.transform.position.y + constrantsRect2.height / 2);
				}
				pos = new Vector2 (x, y);
			}
		}
	}

	/// <summary>
	/// Applies the same clamp to the current position, for moves that happen outside a drag.
	/// </summary>
	public void ConstraintUpdate() {
		if (constrainPosition) {
			float x = 0;
			float y = 0;

			if (canvasScreenSpace) {
				x = Mathf.Clamp (transform.position.x, constaintsRect.transform.position.x / canvas.localScale.x - constrantsRect2.width / 2, constaintsRect.transform.position.x / canvas.localScale.x + constrantsRect2.width / 2);
				y = Mathf.Clamp (transform.position.y, constaintsRect.transform.position.y / canvas.localScale.x - constrantsRect2.height / 2, constaintsRect.transform.position.y / canvas.localScale.x + constrantsRect2.height / 2); 
			} else {
				x = Mathf.Clamp (transform.position.x, constaintsRect.transform.position.x - constrantsRect2.width / 2, constaintsRect.transform.position.x + constrantsRect2.width / 2);
				y = Mathf.Clamp (transform.position.y, constaintsRect.transform.position.y - constrantsRect2.height / 2, constaintsRect.transform.position.y + constrantsRect2.height / 2); 
			}
			pos = new Vector2 (x, y);
		}
	}

	void FixedUpdate() {
		if (useRb2d) { // rigidbody 2d only works in world space, not in screen space
						if (dragging) {
							if (dragType == DragType.Both) {
								// rb comes from Start, so useRb2d needs a Rigidbody2D on this
								// object.
								rb.MovePosition (offset + fingerPos);
							} else if (dragType == DragType.Horizontal) {
								rb.MovePosition (new Vector2 (offset.x + fingerPos.x, pos.y));
							} else if (dragType == DragType.Vertical) {
								rb.MovePosition (new Vector2 (pos.x, offset.y + fingerPos.y));
							}
						}
		}
	}

	// ========================================

	public override void OnPointerDown(PointerEventData eventData) {
		pointerId = eventData.pointerId;
		offset = pos - fingerPos;
		dragging = true;
		DragStartedEvent?.Invoke();

		// Stops a running reset tween so it does not fight the new drag.
		t?.Kill();

		if (useRb2d) {
			// Clears leftover physics motion so the body follows only the finger.
			rb.velocity = Vector2.zero;
			rb.angularVelocity = 0;
		}
		// Last sibling is drawn on top of its siblings.
		if (moveFrontOnDrag) { transform.SetAsLastSibling(); }
	}

	public override void OnPointerUp(PointerEventData eventData) {
		dragging = false;
		DragEndedEvent?.Invoke();

		if (enabled) {
			if (autoResetPosOnRelease == true) {
				ResetPosition ();
			}
		}
	}

	void Reset() {
		
	}

	public void ResetPosition() {
		autoResetSound?.Play();
		t?.Kill();
		// Stored so the next press or reset can kill it.
		t = transform.DOMove (startPos, autoResetDur);
	}

	void OnDrawGizmos() {
		if (constrainPosition && constaintsRect != null) {
			canvas = GameObject.Find ("Canvas").transform;
			// Draws with the world-space sizing and leaves constrantsRect2, set in Start, as it is.
			Rect gizmoRect = new Rect(constaintsRect.position, constaintsRect.sizeDelta * canvas.localScale);
			Gizmos.color = Color.green;
			// Draws a green box of the constraint size around constaintsRect's centre in the
			// editor.
			Gizmos.DrawWireCube (constaintsRect.transform.position, gizmoRect.size);
		}
	}

	private Tween t;
}
