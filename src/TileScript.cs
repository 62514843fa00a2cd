using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TileScript : MonoBehaviour, IDragHandler, IEventSystemHandler, IBeginDragHandler, IEndDragHandler
{
	public int color;

	public int number;

	public bool isJoker;

	public bool isFalseJoker;

	public GameObject tileHolder;

	private GameObject gameManager;

	private float potentialX;

	private float potentialY;

	public bool moved;

	public bool canBeMoved;

	public bool isHand;

	public bool isInBank;

	public int owner;

	public Sprite white;

	public Sprite actualSprite;

	public GameObject currentHover;

	public bool animationActive;

	public Vector3 targetPosition;

	public float verticalOffset;

	private GameObject camera;

	private Canvas canvas;

	private bool aproach;

	private float speed = 1500f;

	public void startAnimate(Vector3 targetPosition)
	{
		// Speed is set so the trip takes about 0.95 s, then clamped to 200..800. For example, a
		// distance of 380 gives 400, which the "time" setting then multiplies.
		this.speed = Vector3.Distance(base.transform.position, targetPosition) / 0.95f;
		bool flag = this.speed < 200f;
		if (flag)
		{
			this.speed = 200f;
		}
		bool flag2 = this.speed > 800f;
		if (flag2)
		{
			this.speed = 800f;
		}
		// A stored "time" of 1, 2 or 3 multiplies speed by 6, 4 or 2. Any other stored value
		// leaves it unchanged, and with no stored value it defaults to ×4, the same as setting 2.
		bool flag3 = PlayerPrefs.HasKey("time");
		if (flag3)
		{
			float @float = (float)PlayerPrefs.GetInt("time");
			bool flag4 = @float == 1f;
			if (flag4)
			{
				this.speed *= 6f;
			}
			bool flag5 = @float == 2f;
			if (flag5)
			{
				this.speed *= 4f;
			}
			bool flag6 = @float == 3f;
			if (flag6)
			{
				this.speed *= 2f;
			}
		}
		else
		{
			this.speed *= 4f;
		}
		this.targetPosition = targetPosition;
		this.animationActive = true;
		// Layer 9 marks the tile as in flight. Update sets it back to 8 once the tile is within 5
		// units of the target.
		base.gameObject.layer = 9;
	}

	public bool isAnyJoker()
	{
		return this.isJoker;
	}

	/// <summary>
	/// Picks the tile up from one of three sources: a movable rack tile, the draw pile, or the
	/// discard pile. The last two can only be picked up when it is player 0's turn and STATE is 5.
	/// </summary>
	public void OnBeginDrag(PointerEventData eventData)
	{
		this.gameManager.GetComponent<GameManager>().mm = true;
		this.gameManager.GetComponent<GameManager>().lightUpJokerOnBoard(true);
		this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(false);
		bool flag = !this.isInBank;
		if (flag)
		{
			// Tiles in the bank keep their scale. Every other tile is enlarged by 1.5 while held,
			// and OnEndDrag resets it to Vector3.one.
			base.transform.localScale = Vector3.one * 1.5f;
		}
		this.animationActive = false;
		bool flag2 = this.canBeMoved && !this.isInBank && !base.gameObject.transform.parent.tag.Equals("discard");
		if (flag2)
		{
			this.gameManager.GetComponent<GameManager>().showPossibleBoardHolders(base.gameObject);
		}
		bool flag3 = this.canBeMoved && !this.isInBank && !base.gameObject.transform.parent.tag.Equals("discard");
		if (flag3)
		{
			float num = eventData.position.x / (float)this.gameManager.GetComponent<GameManager>().actualXRes;
			float num2 = eventData.position.y / (float)this.gameManager.GetComponent<GameManager>().actualYRes;
			// When player 0 is down to one tile or none on their turn, the shrunken bank target is
			// shown. This is the only way the final discard collider can be reached.
			bool flag4 = this.gameManager.GetComponent<GameManager>().getHandCount(0) <= 1 && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0;
			if (flag4)
			{
				this.gameManager.GetComponent<GameManager>().bankShrink.SetActive(true);
			}
			bool flag5 = this.gameManager.GetComponent<GameManager>().currentPlayerID == 0 && this.gameManager.GetComponent<GameManager>().STATE == 6;
			if (flag5)
			{
				this.gameManager.GetComponent<GameManager>().listenFor21(base.gameObject);
			}
			// Maps the pointer from screen pixels to a 1920×1080 canvas centred on 0. For example,
			// a pointer at a quarter of the width gives x = -960 + 0.25 × 1920 = -480.
			this.potentialX = -960f + num * 1920f;
			this.potentialY = -540f + num2 * 1080f;
			base.transform.localPosition = new Vector2(this.potentialX, this.potentialY + this.verticalOffset);
			base.transform.SetAsLastSibling();
		}
		bool flag6 = this.isInBank && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0 && this.gameManager.GetComponent<GameManager>().STATE == 5;
		if (flag6)
		{
			float num3 = eventData.position.x / (float)this.gameManager.GetComponent<GameManager>().actualXRes;
			float num4 = eventData.position.y / (float)this.gameManager.GetComponent<GameManager>().actualYRes;
			this.potentialX = -960f + num3 * 1920f;
			this.potentialY = -540f + num4 * 1080f;
			base.transform.localPosition = new Vector2(this.potentialX, this.potentialY);
			base.transform.SetAsLastSibling();
		}
		bool flag7 = base.gameObject.transform.parent.tag.Equals("discard") && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0 && this.gameManager.GetComponent<GameManager>().STATE == 5;
		if (flag7)
		{
			float num5 = eventData.position.x / (float)this.gameManager.GetComponent<GameManager>().actualXRes;
			float num6 = eventData.position.y / (float)this.gameManager.GetComponent<GameManager>().actualYRes;
			GameObject gameObject = base.gameObject.transform.parent.gameObject;
			// Reparents to the Canvas so localPosition is set in canvas space. Unity keeps the
			// world position on reparenting, so the tile stays there after it goes back under the
			// discard pile.
			base.gameObject.transform.parent = GameObject.Find("Canvas").transform;
			this.potentialX = -960f + num5 * 1920f;
			this.potentialY = -540f + num6 * 1080f;
			base.transform.localPosition = new Vector2(this.potentialX, this.potentialY);
			base.gameObject.transform.parent = gameObject.transform;
		}
		// Lets the Zoom component follow this tile while it is held. OnEndDrag clears it again.
		this.camera.GetComponent<Zoom>().card = base.gameObject;
		this.camera.GetComponent<Zoom>().img.transform.SetAsLastSibling();
	}

	public void OnDrag(PointerEventData eventData)
	{
		// Uses the live canvas size, unlike OnBeginDrag's fixed 1920×1080, so the drag also tracks
		// correctly on a scaled canvas. The tile is held 50 units above the pointer.
		float x = this.canvas.GetComponent<RectTransform>().sizeDelta.x;
		float y = this.canvas.GetComponent<RectTransform>().sizeDelta.y;
		float num = eventData.pointerCurrentRaycast.screenPosition.x / (float)Screen.width;
		float num2 = eventData.pointerCurrentRaycast.screenPosition.y / (float)Screen.height;
		this.potentialX = -x / 2f + num * x;
		this.potentialY = -y / 2f + num2 * y;
		bool flag = this.canBeMoved && !this.isInBank && !base.gameObject.transform.parent.tag.Equals("discard");
		if (flag)
		{
			// Only rack tiles can target board lines, so only they update the hover highlight.
			this.CheckHandHover();
			base.transform.localPosition = new Vector2(this.potentialX, this.potentialY + 50f);
			base.transform.SetAsLastSibling();
		}
		bool flag2 = this.isInBank && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0 && this.gameManager.GetComponent<GameManager>().STATE == 5;
		if (flag2)
		{
			base.transform.localPosition = new Vector2(this.potentialX, this.potentialY + 50f);
			base.transform.SetAsLastSibling();
		}
		bool flag3 = base.gameObject.transform.parent.tag.Equals("discard") && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0 && this.gameManager.GetComponent<GameManager>().STATE == 5;
		if (flag3)
		{
			GameObject gameObject = base.gameObject.transform.parent.gameObject;
			base.gameObject.transform.parent = GameObject.Find("Canvas").transform;
			base.transform.localPosition = new Vector2(this.potentialX, this.potentialY + 50f);
			base.gameObject.transform.parent = gameObject.transform;
		}
		base.GetComponent<BoxCollider2D>().size = new Vector2(100f, 137f);
	}

	public void OnEndDrag(PointerEventData data)
	{
		base.GetComponent<BoxCollider2D>().size = new Vector2(100f, 137f);
		this.gameManager.GetComponent<GameManager>().mm = false;
		this.gameManager.GetComponent<GameManager>().lightUpJokerOnBoard(false);
		this.gameManager.GetComponent<GameManager>().bankShrink.SetActive(false);
		this.gameManager.GetComponent<GameManager>().resetHoldersColor();
		this.camera.GetComponent<Zoom>().card = null;
		this.gameManager.GetComponent<GameManager>().PlaySound("tileDrop");
		base.transform.localScale = Vector3.one;
		// The 21 drop zone is checked first. A drop inside it ends the game and skips every other
		// drop rule.
		bool activeSelf = this.gameManager.GetComponent<GameManager>().listen21.activeSelf;
		if (activeSelf)
		{
			this.gameManager.GetComponent<GameManager>().listen21.SetActive(false);
			BoxCollider2D bc = base.gameObject.GetComponent<BoxCollider2D>();
			this.gameManager.GetComponent<GameManager>().listen21.GetComponent<BoxCollider2D>();
			// The zone is in local coordinates: x strictly between 625 and 700, y strictly between
			// -150 and 150.
			bool flag = base.transform.localPosition.x > 625f && base.transform.localPosition.x < 700f && base.transform.localPosition.y > -150f && base.transform.localPosition.y < 150f;
			if (flag)
			{
				// The joker flag is recorded before endGameBy21 runs, so the end-of-game handling
				// can read it.
				bool flag2 = this.isJoker;
				if (flag2)
				{
					this.gameManager.GetComponent<GameManager>().lastDiscardedJoker = true;
				}
				else
				{
					this.gameManager.GetComponent<GameManager>().lastDiscardedJoker = false;
				}
				this.gameManager.GetComponent<GameManager>().endGameBy21();
				return;
			}
		}
		bool flag3 = this.isInBank && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0 && this.gameManager.GetComponent<GameManager>().STATE == 5;
		if (flag3)
		{
			BoxCollider2D bc2 = base.gameObject.GetComponent<BoxCollider2D>();
			// Drawing from the bank: an empty rack slot takes the tile directly. An occupied slot
			// hands the placement to CheckHandBoardDrop, which shifts the row. Anywhere else, the
			// tile flies back to the bank counter.
			foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("tileHolderHand"))
			{
				bool flag4 = bc2.bounds.Intersects(gameObject.GetComponent<BoxCollider2D>().bounds) && gameObject.GetComponent<TileHolder>().tile == null;
				if (flag4)
				{
					this.gameManager.GetComponent<GameManager>().drawThisCard(base.gameObject, gameObject);
					this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
					this.moved = false;
					return;
				}
				bool flag5 = bc2.bounds.Intersects(gameObject.GetComponent<BoxCollider2D>().bounds) && gameObject.GetComponent<TileHolder>().tile != null;
				if (flag5)
				{
					this.gameManager.GetComponent<GameManager>().drawThisCard(base.gameObject, null);
					this.CheckHandBoardDrop();
					this.moved = false;
					return;
				}
			}
			this.startAnimate(this.gameManager.GetComponent<GameManager>().bankCountDisplay.transform.position);
			this.gameManager.GetComponent<GameManager>().bankCountDisplay.transform.SetAsLastSibling();
			this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
		}
		else
		{
			bool flag6 = base.gameObject.transform.parent.tag.Equals("discard") && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0 && this.gameManager.GetComponent<GameManager>().STATE == 5;
			if (flag6)
			{
				BoxCollider2D bc3 = base.gameObject.GetComponent<BoxCollider2D>();
				// Drawing from the discard pile always moves to STATE 6, even when no empty rack
				// slot was hit. In that case DrawFromDiscard gets null.
				foreach (GameObject gameObject2 in GameObject.FindGameObjectsWithTag("tileHolderHand"))
				{
					bool flag7 = bc3.bounds.Intersects(gameObject2.GetComponent<BoxCollider2D>().bounds) && gameObject2.GetComponent<TileHolder>().tile == null;
					if (flag7)
					{
						this.gameManager.GetComponent<GameManager>().DrawFromDiscard(3, gameObject2);
						this.gameManager.GetComponent<GameManager>().changeStateTO(6);
						this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
						return;
					}
				}
				this.gameManager.GetComponent<GameManager>().DrawFromDiscard(3, null);
				this.gameManager.GetComponent<GameManager>().changeStateTO(6);
				this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
			}
			else
			{
				this.moved = false;
				// Board lines are tried first, and only once player 0 has opened in STATE 6. If
				// that doesn't place the tile, the rack is tried next.
				bool flag9 = this.gameManager.GetComponent<GameManager>().STATE == 6 && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0 && this.gameManager.GetComponent<GameManager>().player[0].GetComponent<Player>().opened;
				if (flag9)
				{
					this.CheckLineBoardDrop(false);
					bool flag10 = this.moved;
					if (flag10)
					{
						this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
						return;
					}
				}
				Debug.Log("wfwefwe");
				this.CheckHandBoardDrop();
				bool flag11 = this.moved;
				if (flag11)
				{
					this.gameManager.GetComponent<GameManager>().PlaySound("tileDrop");
					this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
				}
				else
				{
					bool flag12 = this.gameManager.GetComponent<GameManager>().STATE >= 6 && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0;
					if (flag12)
					{
						Debug.Log("here");
						BoxCollider2D bc4 = base.gameObject.GetComponent<BoxCollider2D>();
						bool flag13 = bc4.bounds.Intersects(this.gameManager.GetComponent<GameManager>().discardCollider.bounds);
						if (flag13)
						{
							Debug.Log("here");
							// A discard that is refused sends the state back to 5. An accepted one
							// locks this tile and runs the end-of-hand check.
							bool flag14 = !this.gameManager.GetComponent<GameManager>().discardCard(base.gameObject, false);
							if (flag14)
							{
								this.gameManager.GetComponent<GameManager>().changeStateTO(5);
								this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
								return;
							}
							this.gameManager.GetComponent<GameManager>().endHandCheck();
							this.gameManager.GetComponent<GameManager>().PlaySound("tileDrop");
							this.canBeMoved = false;
							this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
							return;
						}
						else
						{
							bool flag15 = bc4.bounds.Intersects(this.gameManager.GetComponent<GameManager>().finalDiscardCollider.bounds);
							if (flag15)
							{
								// No return follows, so after endTheTurn the caltavel-discard check
								// still runs and the tile may still be animated back.
								this.endTheTurn();
							}
							Debug.Log("nu");
							// Only the card just taken from the caltavel pile can be returned there,
							// which undoes the draw and goes back to STATE 5.
							bool flag16 = bc4.bounds.Intersects(this.gameManager.GetComponent<GameManager>().caltavelDiscard.bounds) && base.gameObject == this.gameManager.GetComponent<GameManager>().player[0].GetComponent<Player>().lastDiscardTakenCard;
							if (flag16)
							{
								this.gameManager.GetComponent<GameManager>().moveCaltavelCardBack(false);
								this.gameManager.GetComponent<GameManager>().changeStateTO(5);
								this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
								return;
							}
						}
					}
					bool flag17 = this.canBeMoved && !this.isInBank && !base.gameObject.transform.parent.tag.Equals("discard") && !this.moved;
					if (flag17)
					{
						// Any tile that was not placed flies back to the slot it came from.
						this.startAnimate(this.tileHolder.transform.position);
					}
					bool flag18 = this.currentHover != null;
					if (flag18)
					{
						this.HighLightWholeLine(this.currentHover, false);
						this.currentHover.transform.GetChild(1).gameObject.SetActive(false);
					}
					this.gameManager.GetComponent<GameManager>().PlaySound(1);
					this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
				}
			}
		}
	}

	/// <summary>
	/// Acts only when the current player holds exactly one tile. If the final discard is refused,
	/// the state goes back to 5. Otherwise the tile is parked on the canvas, flies to the bank
	/// counter and the turn ends.
	/// </summary>
	public void endTheTurn()
	{
		bool flag = this.gameManager.GetComponent<GameManager>().getHandCount(this.gameManager.GetComponent<GameManager>().currentPlayerID) == 1;
		if (flag)
		{
			bool flag2 = !this.gameManager.GetComponent<GameManager>().discardCard(base.gameObject, true);
			if (flag2)
			{
				this.gameManager.GetComponent<GameManager>().changeStateTO(5);
			}
			else
			{
				base.transform.parent = this.gameManager.GetComponent<GameManager>().canvas.transform;
				base.transform.SetAsLastSibling();
				this.startAnimate(this.gameManager.GetComponent<GameManager>().bankCountDisplay.transform.position);
				this.isInBank = true;
				this.gameManager.GetComponent<GameManager>().endTurn();
			}
		}
	}

	private void Start()
	{
		this.canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
		this.gameManager = GameObject.FindGameObjectWithTag("manager");
		this.camera = GameObject.FindWithTag("MainCamera");
		this.canBeMoved = true;
		Debug.Log("tester aspect for 4:3" + Camera.main.aspect);
		// A 4:3 screen, matched by the listed resolutions or by aspect, holds the dragged tile 100
		// below the pointer. Every other screen holds it 95 above.
		bool flag = (Screen.width == 1024 && Screen.height == 768) || (Screen.width == 2224 && Screen.height == 1668) || (Screen.width == 2732 && Screen.height == 2048) || (Screen.width == 2048 && Screen.height == 1536) || Mathf.Abs(Camera.main.aspect - 1.333333f) < 0.001f;
		if (flag)
		{
			this.verticalOffset = -100f;
			Debug.Log("for ipads -------------" + this.verticalOffset);
		}
		else
		{
			this.verticalOffset = 95f;
			Debug.Log("for iphones -------------" + this.verticalOffset);
		}
	}

	private void Update()
	{
		bool flag = this.animationActive;
		if (flag)
		{
			float num = this.speed * Time.deltaTime;
			base.transform.position = Vector3.MoveTowards(base.transform.position, this.targetPosition, num);
			bool flag2 = Vector3.Distance(base.transform.position, this.targetPosition) < 5f;
			if (flag2)
			{
				base.gameObject.layer = 8;
			}
			else
			{
				base.transform.SetAsLastSibling();
			}
		}
		// A tile placed on a board line under "Grid" is re-aimed at its slot every frame and
		// scaled down to fit the line. This assumes the tile is three levels below Grid.
		bool flag3 = this.moved && !this.isHand && base.transform.parent.transform.parent.transform.parent.gameObject.name.Equals("Grid");
		if (flag3)
		{
			this.startAnimate(base.transform.parent.position);
			base.transform.localScale = new Vector2(0.0266f, 0.0196f);
		}
	}

	/// <summary>
	/// Drops a tile into the player 0 rack. An empty slot that is hit is taken directly. Otherwise
	/// the row is shifted toward the nearest empty slot to make room at the slot that was hit.
	/// </summary>
	private void CheckHandBoardDrop()
	{
		int num = 1;
		// The row is chosen by pointer height: above 11% of the screen height means row 0, and
		// below means row 1. On a 1080-pixel screen the split is at y = 118.8.
		bool flag = (double)Input.mousePosition.y > 0.110 * (double)Screen.height;
		if (flag)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		BoxCollider2D bc = base.gameObject.GetComponent<BoxCollider2D>();
		List<GameObject> list = this.gameManager.GetComponent<GameManager>().handTileHolder[0];
		for (int i = 0; i < list.Count; i++)
		{
			bool flag2 = list[i].GetComponent<TileHolder>().rowID == num;
			if (flag2)
			{
				bool flag3 = bc.bounds.Intersects(list[i].GetComponent<BoxCollider2D>().bounds) && list[i].GetComponent<TileHolder>().tile == null;
				if (flag3)
				{
					this.tileHolder.GetComponent<TileHolder>().tile = null;
					list[i].GetComponent<TileHolder>().tile = base.gameObject;
					this.tileHolder = list[i].gameObject;
					this.moved = true;
					base.GetComponent<Image>().sprite = base.GetComponent<TileScript>().actualSprite;
					this.startAnimate(this.tileHolder.transform.position);
					this.gameManager.GetComponent<GameManager>().PlaySound("tileDrop");
					return;
				}
			}
		}
		for (int j = 0; j < list.Count; j++)
		{
			bool flag4 = list[j].GetComponent<TileHolder>().rowID == num;
			if (flag4)
			{
				bool flag5 = bc.bounds.Intersects(list[j].GetComponent<BoxCollider2D>().bounds);
				if (flag5)
				{
					int rowID = list[j].GetComponent<TileHolder>().rowID;
					Debug.Log(this.tileHolder.GetComponent<TileHolder>().rowID + "row ");
					// list2 holds the whole row. list3 holds the slots up to and including the hit
					// slot, and list4 holds the hit slot and everything after it, so both lists
					// share the target.
					List<GameObject> list2 = new List<GameObject>();
					List<GameObject> list3 = new List<GameObject>();
					List<GameObject> list4 = new List<GameObject>();
					bool flag6 = false;
					for (int k = 0; k < list.Count; k++)
					{
						bool flag7 = list[k].GetComponent<TileHolder>().rowID == rowID;
						if (flag7)
						{
							list2.Add(list[k]);
							bool flag8 = list[j] != list[k];
							if (flag8)
							{
								bool flag9 = !flag6;
								if (flag9)
								{
									list3.Add(list[k]);
								}
								else
								{
									list4.Add(list[k]);
								}
							}
							else
							{
								list3.Add(list[j]);
								list4.Add(list[j]);
								flag6 = true;
							}
						}
					}
					Debug.Log(list3.Count + " si " + list4.Count);
					// The scan starts right next to the target and moves outward. This makes the
					// first empty slot found the nearest one, so every slot between it and the
					// target holds a tile to shift.
					for (int l = list3.Count - 2; l >= 0; l--)
					{
						bool flag10 = list3[l].GetComponent<TileHolder>().tile == null;
						if (flag10)
						{
							// Each tile moves one slot toward the gap. This frees the target, the
							// last entry of list3, for the dropped tile.
							for (int m = l; m <= list3.Count - 2; m++)
							{
								GameObject tile = list3[m + 1].GetComponent<TileHolder>().tile;
								list3[m].GetComponent<TileHolder>().tile = tile;
								tile.GetComponent<TileScript>().tileHolder = list3[m];
								tile.GetComponent<TileScript>().startAnimate(tile.GetComponent<TileScript>().tileHolder.transform.position);
							}
							this.tileHolder.GetComponent<TileHolder>().tile = null;
							list3[list3.Count - 1].GetComponent<TileHolder>().tile = base.gameObject;
							this.tileHolder = list3[list3.Count - 1].gameObject;
							this.startAnimate(this.tileHolder.transform.position);
							this.gameManager.GetComponent<GameManager>().PlaySound("tileDrop");
							this.moved = true;
							return;
						}
					}
					// The left side has no gap, so the search goes right and tiles shift right,
					// again freeing list4[0], the target.
					for (int n = 1; n < list4.Count; n++)
					{
						bool flag11 = list4[n].GetComponent<TileHolder>().tile == null;
						if (flag11)
						{
							for (int num2 = n - 1; num2 >= 0; num2--)
							{
								GameObject tile2 = list4[num2].GetComponent<TileHolder>().tile;
								list4[num2 + 1].GetComponent<TileHolder>().tile = tile2;
								tile2.GetComponent<TileScript>().tileHolder = list4[num2 + 1];
								tile2.GetComponent<TileScript>().startAnimate(tile2.GetComponent<TileScript>().tileHolder.transform.position);
							}
							this.tileHolder.GetComponent<TileHolder>().tile = null;
							list4[0].GetComponent<TileHolder>().tile = base.gameObject;
							this.tileHolder = list4[0].gameObject;
							this.startAnimate(this.tileHolder.transform.position);
							this.gameManager.GetComponent<GameManager>().PlaySound("tileDrop");
							this.moved = true;
							return;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Clears every board highlight, then lights up the line under the tile. Only the first
	/// overlapping slot counts, and currentHover is null when nothing overlaps.
	/// </summary>
	private void CheckHandHover()
	{
		BoxCollider2D bc = base.gameObject.GetComponent<BoxCollider2D>();
		foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("tileHolderBoard"))
		{
			gameObject.transform.GetChild(1).gameObject.SetActive(false);
		}
		GameObject[] array = GameObject.FindGameObjectsWithTag("tileHolderBoard");
		foreach (GameObject gameObject2 in array)
		{
			bool flag = bc.bounds.Intersects(gameObject2.GetComponent<BoxCollider2D>().bounds);
			if (flag)
			{
				this.HighLightWholeLine(gameObject2, true);
				gameObject2.transform.GetChild(1).gameObject.SetActive(false);
				this.currentHover = gameObject2;
				return;
			}
		}
		this.currentHover = null;
	}

	private void CheckLineBoardDrop(bool justCheck)
	{
		BoxCollider2D bc = base.gameObject.GetComponent<BoxCollider2D>();
		bool flag = this.currentHover != null;
		if (flag)
		{
			GameObject gameObject = this.currentHover.gameObject.transform.parent.gameObject;
			// Replacing a joker anywhere on the hovered line comes first. If it succeeds, no
			// normal placement is attempted.
			for (int i = gameObject.transform.childCount - 1; i >= 0; i--)
			{
				bool flag2 = gameObject.transform.GetChild(i).GetComponent<TileHolder>().tile != null && gameObject.transform.GetChild(i).GetComponent<TileHolder>().tile.GetComponent<TileScript>().isJoker && this.checkJokerGridTileHolder(gameObject.transform.GetChild(i).gameObject, justCheck);
				if (flag2)
				{
					return;
				}
			}
			bool flag3 = this.currentHover.GetComponent<TileHolder>().tile == null || (this.currentHover.GetComponent<TileHolder>().tile != null && !this.currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().isJoker);
			if (flag3)
			{
				this.aproach = true;
				this.checkGridTileHolder(this.currentHover, justCheck, false);
				this.aproach = false;
			}
		}
		this.currentHover = null;
	}

	/// <summary>
	/// Places the tile on a board slot, keeping it only if the line stays valid. On failure, or in
	/// greenMode, the tile goes back to its previous slot, so greenMode only tests the placement.
	/// Returns whether the placement is valid.
	/// </summary>
	public bool checkGridTileHolder(GameObject currentHover, bool justCheck, bool greenMode)
	{
		GameObject gameObject = this.tileHolder;
		bool flag = this.aproach;
		if (flag)
		{
			// An empty hovered slot is snapped next to the closest tile on its left, otherwise
			// next to the closest tile on its right. This keeps the tiles on the line contiguous.
			int siblingIndex = currentHover.gameObject.transform.GetSiblingIndex();
			bool flag2 = currentHover.GetComponent<TileHolder>().tile == null;
			if (flag2)
			{
				bool flag3 = false;
				GameObject gameObject2 = currentHover.gameObject.transform.parent.gameObject;
				for (int i = siblingIndex - 1; i >= 0; i--)
				{
					bool flag4 = gameObject2.transform.GetChild(i).GetComponent<TileHolder>().tile != null;
					if (flag4)
					{
						currentHover = gameObject2.transform.GetChild(i + 1).gameObject;
						flag3 = true;
						break;
					}
				}
				bool flag5 = !flag3;
				if (flag5)
				{
					for (int j = siblingIndex + 1; j < gameObject2.transform.childCount; j++)
					{
						bool flag6 = gameObject2.transform.GetChild(j).GetComponent<TileHolder>().tile != null;
						if (flag6)
						{
							currentHover = gameObject2.transform.GetChild(j - 1).gameObject;
							flag3 = true;
							break;
						}
					}
				}
			}
			else
			{
				Debug.Log("HEREEE");
				// An occupied slot sends the tile to the nearest empty slot on the left, kept only
				// if the line stays valid, and otherwise to the nearest empty slot on the right.
				bool flag7 = currentHover.GetComponent<TileHolder>().tile != null && !currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().isJoker;
				if (flag7)
				{
					bool flag8 = false;
					GameObject gameObject3 = currentHover.gameObject.transform.parent.gameObject;
					for (int k = siblingIndex - 1; k >= 0; k--)
					{
						bool flag9 = gameObject3.transform.GetChild(k).GetComponent<TileHolder>().tile == null;
						if (flag9)
						{
							currentHover = gameObject3.transform.GetChild(k).gameObject;
							flag8 = true;
							break;
						}
					}
					bool flag10 = flag8;
					if (flag10)
					{
						this.MoveOnThisTileHolder(currentHover.gameObject, false);
						bool flag11 = !this.isLineValid(currentHover.gameObject.transform.parent.gameObject);
						if (flag11)
						{
							this.moveToPreviousTileHolder(gameObject, false);
							flag8 = false;
						}
					}
					bool flag12 = !flag8;
					if (flag12)
					{
						Debug.Log("HERE 2");
						for (int l = siblingIndex + 1; l < gameObject3.transform.childCount; l++)
						{
							bool flag13 = gameObject3.transform.GetChild(l).GetComponent<TileHolder>().tile == null;
							if (flag13)
							{
								currentHover = gameObject3.transform.GetChild(l).gameObject;
								flag8 = true;
								break;
							}
						}
						// A full line has no slot for the tile, so it stays where it was.
						if (!flag8)
						{
							return false;
						}
					}
				}
			}
		}
		this.MoveOnThisTileHolder(currentHover.gameObject, false);
		// The player 0 hand count is read after the move. A placement that would empty the hand is
		// always undone.
		bool flag14 = this.gameManager.GetComponent<GameManager>().getHandCount(0) == 0 || !this.isLineValid(currentHover.gameObject.transform.parent.gameObject);
		bool result;
		if (flag14)
		{
			this.moveToPreviousTileHolder(gameObject, false);
			result = false;
		}
		else
		{
			bool flag15 = greenMode;
			if (flag15)
			{
				this.moveToPreviousTileHolder(gameObject, false);
			}
			else
			{
				base.transform.SetParent(currentHover.transform);
			}
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Swaps this tile for a joker on the board. The joker briefly takes this tile's number and
	/// colour. If the line stays valid, the sprites trade places and this tile becomes the joker,
	/// shown rotated 180°.
	/// </summary>
	public bool checkJokerGridTileHolder(GameObject currentHover, bool justCheck)
	{
		bool result;
		bool flag = currentHover.GetComponent<TileHolder>().tile != null;
		if (flag)
		{
			bool flag2 = this.isJoker;
			if (flag2)
			{
				result = false;
			}
			else
			{
				bool isJoker = currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().isJoker;
				if (isJoker)
				{
					int number = currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().number;
					int color = currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().color;
					currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().isJoker = false;
					currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().number = this.number;
					currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().color = this.color;
					Debug.Log("swaped joker");
					bool flag3 = this.isLineValid(currentHover.gameObject.transform.parent.gameObject);
					if (flag3)
					{
						Debug.Log("e valid");
						Sprite sprite = currentHover.GetComponent<TileHolder>().tile.GetComponent<Image>().sprite;
						currentHover.GetComponent<TileHolder>().tile.GetComponent<Image>().sprite = base.GetComponent<Image>().sprite;
						currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().actualSprite = base.GetComponent<Image>().sprite;
						base.GetComponent<Image>().sprite = sprite;
						this.actualSprite = sprite;
						currentHover.GetComponent<TileHolder>().tile.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
						base.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
						this.isJoker = true;
						result = true;
						return result;
					}
					// The joker, its number and its colour are restored on failure.
					currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().isJoker = true;
					currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().number = number;
					currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().color = color;
				}
				result = false;
			}
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Tiles must be contiguous: empty slots may lead or trail, but a tile after a gap makes the
	/// line invalid. The line is valid as a sequence or as a set of 3 or more. A pair of 2 counts
	/// only when the line has exactly two child slots.
	/// </summary>
	private bool isLineValid(GameObject line)
	{
		bool flag = false;
		bool flag2 = false;
		List<GameObject> list = new List<GameObject>();
		foreach (GameObject gameObject in line.GetComponent<LineBoard>().tileHolder)
		{
			bool flag3 = gameObject.GetComponent<TileHolder>().tile != null;
			if (flag3)
			{
				list.Add(gameObject.GetComponent<TileHolder>().tile);
				flag = true;
				bool flag4 = flag2;
				if (flag4)
				{
					return false;
				}
			}
			else
			{
				bool flag5 = flag;
				if (flag5)
				{
					flag2 = true;
				}
			}
		}
		bool flag6 = this.gameManager.GetComponent<GameManager>().isSequence(list, true) > 0;
		bool result;
		if (flag6)
		{
			result = true;
		}
		else
		{
			bool flag7 = this.gameManager.GetComponent<GameManager>().isPairOf3OrMore(list) > 0;
			if (flag7)
			{
				result = true;
			}
			else
			{
				bool flag8 = line.transform.childCount == 2;
				if (flag8)
				{
					result = this.gameManager.GetComponent<GameManager>().isPairOf2(list);
				}
				else
				{
					result = false;
				}
			}
		}
		return result;
	}

	public void MoveOnThisTileHolder(GameObject newTileHolder, bool playSound)
	{
		this.tileHolder.GetComponent<TileHolder>().tile = null;
		newTileHolder.GetComponent<TileHolder>().tile = base.gameObject;
		this.tileHolder = newTileHolder.gameObject;
		this.moved = true;
		this.canBeMoved = false;
		base.GetComponent<Image>().sprite = base.GetComponent<TileScript>().actualSprite;
		base.GetComponent<RectTransform>().sizeDelta = new Vector2(35f, 50f);
		this.isHand = false;
		bool flag = playSound;
		if (flag)
		{
			this.gameManager.GetComponent<GameManager>().PlaySound("tileDrop");
			this.startAnimate(this.tileHolder.transform.position);
			GameObject.Find("Grid");
			base.transform.SetParent(this.tileHolder.transform);
		}
		else
		{
			base.transform.position = this.tileHolder.transform.position;
		}
	}

	public void moveToPreviousTileHolder(GameObject oldTileHolder, bool playSound)
	{
		this.tileHolder.GetComponent<TileHolder>().tile = null;
		this.tileHolder = oldTileHolder;
		this.tileHolder.GetComponent<TileHolder>().tile = base.gameObject;
		this.moved = false;
		this.canBeMoved = true;
		base.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 137f);
		this.isHand = true;
		bool flag = playSound;
		if (flag)
		{
			this.gameManager.GetComponent<GameManager>().PlaySound("tileDrop");
			this.startAnimate(this.tileHolder.transform.position);
		}
		else
		{
			base.transform.position = this.tileHolder.transform.position;
		}
	}

	/// <summary>
	/// A joker, real or false, numbered above 13 is valued 1. For example, 14 gives 1, while 13
	/// keeps 13.
	/// </summary>
	public int getValue()
	{
		bool flag = this.isJoker || this.isFalseJoker;
		int result;
		if (flag)
		{
			bool flag2 = this.number <= 13;
			if (flag2)
			{
				result = this.number;
			}
			else
			{
				result = 1;
			}
		}
		else
		{
			result = this.number;
		}
		return result;
	}

	/// <summary>
	/// Turns the highlight child (index 1) on or off for every slot of each line that contains the
	/// given slot.
	/// </summary>
	public void HighLightWholeLine(GameObject tileHolder, bool mode)
	{
		for (int i = 0; i < this.gameManager.GetComponent<GameManager>().line.Count; i++)
		{
			bool flag = this.gameManager.GetComponent<GameManager>().line[i].GetComponent<LineBoard>().tileHolder.Contains(tileHolder);
			if (flag)
			{
				foreach (GameObject gameObject in this.gameManager.GetComponent<GameManager>().line[i].GetComponent<LineBoard>().tileHolder)
				{
					gameObject.transform.GetChild(1).gameObject.SetActive(mode);
				}
			}
		}
	}

	public TileScript()
	{
	}

	private enum Color
	{
		BLUE,
		YELLOW,
		RED,
		BLACK
	}
}
