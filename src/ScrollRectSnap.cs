using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// Horizontal carousel that snaps the panel so the cell nearest the center marker comes to rest
/// there, and colours the matching pagination dot.
/// </summary>
public class ScrollRectSnap : MonoBehaviour {

	public GameObject itemView;
	public GameObject[] items; //We use this array to store our cells (UI elements)]
	public RectTransform center;
	public GameObject pagination, dot;
	public int selectedIndex;
	public RawImage iView;

	public float xPadding;
	private RectTransform panel; //To store the panel (to which the cells are attached in the scene)
	private float[] distance; //We need this array to store the distance of each cell from the center
	private int count; //Count of cells
	private bool dragging;
	private bool isInitialized = false;
	private List<GameObject> paginationDots = new List<GameObject>();
	private int itemDistance;
	private int minItemNum;

	public static ScrollRectSnap instance;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Init ();
	}

	/// <summary>
	/// Needs at least two children under itemView, because the snap step is read from the gap
	/// between the first two.
	/// </summary>
	public void Init()
	{
		isInitialized = true;

		GetAllItems ();

		panel = itemView.GetComponent<RectTransform>();

		SetPadding ();

		// Replaces the tagged list with every direct child of the panel, so untagged children also
		// take part in snapping.
		items = new GameObject[panel.childCount];
		for (int i = 0; i < panel.childCount; i++)
		{
			items[i] = panel.GetChild(i).gameObject;
		}

		int count = items.Length;
		//we want the length of the items array to be equal to the distance array
		distance = new float[count];

		// Snap step in whole units; with cells at x 0 and 300 this is 300, so item 2 rests at
		// panel x -600.
		itemDistance = (int)Mathf.Abs(items[1].GetComponent<RectTransform>().anchoredPosition.x - items[0].GetComponent<RectTransform>().anchoredPosition.x);

		CreatePagination ();
	}

	void GetAllItems()
	{
		items = GameManager.FindGameObjectsWithTagInChild (itemView, "PurchasableItem");

		count = items.Length;
	}

	void CreatePagination()
	{
		for (int i = 0; i < count; i++) {
			GameObject d = Instantiate (dot);
			d.transform.parent = pagination.transform;
			paginationDots.Add (d);
		}
	}
		
	//We use this to fill the cells with padding.
	void SetPadding()
	{
		float dist = xPadding;
		for (int i = 1; i < items.Length; i++) {
			items[i].transform.localPosition = new Vector2(dist, 0f);
			dist += xPadding;
		}
	}

	void Update()
	{
		// Runs before the initialization check, so a release is looked at even before Init has
		// run.
		OnMouseTouchUp ();
		if(!isInitialized)
			return;

		for (int i = 0; i < items.Length; i++) {
			distance[i] = Mathf.Abs(center.transform.position.x - items[i].transform.position.x);
		}

		// Exact float equality against the minimum; if two cells are equally close, the later
		// index wins minItemNum and both get selected.
		float minDistance = Mathf.Min (distance);

		for (int i = 0; i < items.Length; i++) {
			if(minDistance == distance[i])
			{
				minItemNum = i;
				// Indexes paginationDots by cell index, so there must be at least one dot per
				// cell.
				Select (i);
			}
			else
				Deselect (i);
		}
		if (!dragging)
			LerpToItem (minItemNum * -itemDistance);
	}

	void Select(int index)
	{
		paginationDots [index].gameObject.transform.Find ("Image").gameObject.GetComponent<Image> ().color = Colors.RGB (26, 188, 156);
	}

	void Deselect(int index)
	{
		paginationDots [index].gameObject.transform.Find ("Image").gameObject.GetComponent<Image> ().color = Colors.RGB (234, 234, 234);
	}

	//Lerp to the selected item.
	void LerpToItem(int position)
	{
		float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 10f);
		Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);
		panel.anchoredPosition = newPosition;
	}

	//Panel is on drag.
	public void StartDragging()
	{
		dragging = true;
	}

	//Panel is no longer on drag.
	public void EndDragging()
	{
		StartCoroutine (SetDraggingToFalse ());
	}

	/// <summary>
	/// Keeps snapping off for 0.2 s after the drag ends so the scroll's own motion settles first.
	/// </summary>
	IEnumerator SetDraggingToFalse()
	{
		yield return new WaitForSeconds (0.2f);
		dragging = false;
	}

	void OnMouseTouchUp () 
	{
		if (Input.GetMouseButtonUp (0)) 
		{
			PointerEventData pointer = new PointerEventData(EventSystem.current);
			pointer.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			List<RaycastResult> raycastResults = new List<RaycastResult>();

			EventSystem.current.RaycastAll(pointer, raycastResults);
			foreach (RaycastResult raycastResult in raycastResults)
			{
				GameObject raycastObject = raycastResult.gameObject;
				if (raycastObject.tag == "CellChild" && !dragging)
				{
					GameObject cell = raycastObject.transform.parent.gameObject;
				}
			}
		}
	}
}
