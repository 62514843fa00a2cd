/*
 * A draggable game tile on a Unity UI canvas. It follows the pointer while held and, on release,
 * decides where it lands: an empty or shifted rack slot, a board line, the discard, final-discard
 * or caltavel areas, or back to its own holder by animation. The tile records its slot in
 * tileHolder, and the slot's TileHolder.tile points back at it, so a move clears one side and sets
 * the other. Turn owner, STATE, hand counts, line rules and sounds all come from the GameManager
 * found in Start, so Start must run before any drag event. Board placements are trial moves
 * checked with isLineValid and undone with moveToPreviousTileHolder when the line fails.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TileScript : MonoBehaviour, IDragHandler, IEventSystemHandler, IBeginDragHandler, IEndDragHandler
{
	/// <summary>
	/// Colour index; checkJokerGridTileHolder copies it onto a board joker while testing a swap.
	/// </summary>
	public int color;

	/// <summary>
	/// Face number; getValue returns it, except that a joker above 13 counts as 1.
	/// </summary>
	public int number;

	/// <summary>
	/// Changes during a swap: the board joker loses it and the dragged tile gains it.
	/// </summary>
	public bool isJoker;

	public bool isFalseJoker;

	/// <summary>
	/// Slot that currently owns this tile; its TileHolder.tile is kept pointing back here on every
	/// move.
	/// </summary>
	public GameObject tileHolder;

	private GameObject gameManager;

	/// <summary>
	/// potentialX and potentialY hold the last pointer position converted to canvas-local
	/// coordinates.
	/// </summary>
	private float potentialX;

	private float potentialY;

	/// <summary>
	/// Set when a drop placed the tile; OnEndDrag reads it after each placement attempt, and Update
	/// keeps re-targeting board tiles while it is set.
	/// </summary>
	public bool moved;

	/// <summary>
	/// Cleared once the tile is on the board or has been discarded; drag handling follows the
	/// pointer only while it is true.
	/// </summary>
	public bool canBeMoved;

	/// <summary>
	/// False for a board tile; Update re-animates only tiles with this false.
	/// </summary>
	public bool isHand;

	public bool isInBank;

	public int owner;

	public Sprite white;

	/// <summary>
	/// Face sprite put back on every placement and traded with the board joker on a successful
	/// swap.
	/// </summary>
	public Sprite actualSprite;

	/// <summary>
	/// Board holder under the tile during a drag, set by CheckHandHover and read then cleared by
	/// CheckLineBoardDrop.
	/// </summary>
	public GameObject currentHover;

	/// <summary>
	/// Stays true after arrival, so Update keeps pulling the tile to targetPosition until
	/// OnBeginDrag clears it.
	/// </summary>
	public bool animationActive;

	public Vector3 targetPosition;

	/// <summary>
	/// Set in Start: -100 on 4:3 screens, 95 otherwise; added to the Y position when a rack tile is
	/// picked up.
	/// </summary>
	public float verticalOffset;

	private GameObject camera;

	private Canvas canvas;

	/// <summary>
	/// True only while CheckLineBoardDrop calls checkGridTileHolder, which then looks for a
	/// neighbouring free slot instead of using the hovered one as is.
	/// </summary>
	private bool aproach;

	private float speed = 1500f;

	public void startAnimate(Vector3 targetPosition)
	{
		// Speed is set so the trip takes about 0.95 s, then clamped to 200..800 units/s: distance
		// 380 gives 400, distance 100 gives 105 and is raised to 200.
		this.speed = Vector3.Distance(base.transform.position, targetPosition) / 0.95f;
		if (this.speed < 200f)
		{
			this.speed = 200f;
		}
		if (this.speed > 800f)
		{
			this.speed = 800f;
		}
		// The stored "time" value scales the speed: 1 gives x6, 2 gives x4, 3 gives x2, any other
		// value leaves it unscaled, and no key gives x4, so 400 with time 1 becomes 2400.
		if (PlayerPrefs.HasKey("time"))
		{
			float time = PlayerPrefs.GetInt("time");
			if (time == 1f)
			{
				this.speed *= 6f;
			}
			if (time == 2f)
			{
				this.speed *= 4f;
			}
			if (time == 3f)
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
		// Layer 9 while travelling; Update switches to layer 8 once the tile is within 5 units of
		// the target.
		base.gameObject.layer = 9;
	}

	public bool isAnyJoker()
	{
		// Reads only isJoker; a false joker is not reported here.
		return this.isJoker;
	}

	/// <summary>
	/// Picks the tile up from one of three sources: a movable rack tile, the draw pile, or the
	/// discard pile. The last two can only be picked up when it is player 0's turn and STATE is DRAW.
	/// </summary>
	public void OnBeginDrag(PointerEventData eventData)
	{
		// OnEndDrag clears isDragging and the joker highlight again; the caltavel button raycast
		// is switched back on only on the paths that call setRaycastCaltavelButton(true).
		this.gameManager.GetComponent<GameManager>().isDragging = true;
		this.gameManager.GetComponent<GameManager>().lightUpJokerOnBoard(true);
		this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(false);
		if (!this.isInBank)
		{
			// Rack and discard tiles grow to 1.5x while held; OnEndDrag resets the scale to one.
			base.transform.localScale = Vector3.one * 1.5f;
		}
		// Stops any running animation so Update doesn't pull the tile away from the pointer.
		this.animationActive = false;
		if (this.canBeMoved && !this.isInBank && !base.gameObject.transform.parent.tag.Equals("discard"))
		{
			this.gameManager.GetComponent<GameManager>().showPossibleBoardHolders(base.gameObject);
		}
		if (this.canBeMoved && !this.isInBank && !base.gameObject.transform.parent.tag.Equals("discard"))
		{
			float relativeX = eventData.position.x / this.gameManager.GetComponent<GameManager>().actualXRes;
			float relativeY = eventData.position.y / this.gameManager.GetComponent<GameManager>().actualYRes;
			// The bankShrink object appears only when it is player 0's turn and their hand holds
			// at most one tile.
			if (this.gameManager.GetComponent<GameManager>().getHandCount(0) <= 1 && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0)
			{
				this.gameManager.GetComponent<GameManager>().bankShrink.SetActive(true);
			}
			if (this.gameManager.GetComponent<GameManager>().currentPlayerID == 0 && this.gameManager.GetComponent<GameManager>().STATE == GameManager.PLACE)
			{
				this.gameManager.GetComponent<GameManager>().listenFor21(base.gameObject);
			}
			// The pointer fraction maps onto a fixed 1920x1080 space centred on the origin: a
			// pointer at 75% of the width gives -960 + 0.75 * 1920 = 480.
			this.potentialX = -960f + relativeX * 1920f;
			this.potentialY = -540f + relativeY * 1080f;
			base.transform.localPosition = new Vector2(this.potentialX, this.potentialY + this.verticalOffset);
			base.transform.SetAsLastSibling();
		}
		if (this.isInBank && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0 && this.gameManager.GetComponent<GameManager>().STATE == GameManager.DRAW)
		{
			float relativeX = eventData.position.x / this.gameManager.GetComponent<GameManager>().actualXRes;
			float relativeY = eventData.position.y / this.gameManager.GetComponent<GameManager>().actualYRes;
			this.potentialX = -960f + relativeX * 1920f;
			this.potentialY = -540f + relativeY * 1080f;
			base.transform.localPosition = new Vector2(this.potentialX, this.potentialY);
			base.transform.SetAsLastSibling();
		}
		if (base.gameObject.transform.parent.tag.Equals("discard") && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0 && this.gameManager.GetComponent<GameManager>().STATE == GameManager.DRAW)
		{
			float relativeX = eventData.position.x / this.gameManager.GetComponent<GameManager>().actualXRes;
			float relativeY = eventData.position.y / this.gameManager.GetComponent<GameManager>().actualYRes;
			GameObject pile = base.gameObject.transform.parent.gameObject;
			// Parenting to the Canvas makes localPosition canvas-relative. Assigning parent back
			// keeps the world position, so the tile stays under the pile but sits at the pointer.
			base.gameObject.transform.parent = GameObject.Find("Canvas").transform;
			this.potentialX = -960f + relativeX * 1920f;
			this.potentialY = -540f + relativeY * 1080f;
			base.transform.localPosition = new Vector2(this.potentialX, this.potentialY);
			base.gameObject.transform.parent = pile.transform;
		}
		// Zoom follows this tile while it is held; OnEndDrag sets card back to null.
		this.camera.GetComponent<Zoom>().card = base.gameObject;
		this.camera.GetComponent<Zoom>().img.transform.SetAsLastSibling();
	}

	public void OnDrag(PointerEventData eventData)
	{
		// Unlike OnBeginDrag, this uses the canvas's real sizeDelta and the screen size: with a
		// 2000-wide canvas and the pointer at 25%, x is -1000 + 500 = -500.
		float x = this.canvas.GetComponent<RectTransform>().sizeDelta.x;
		float y = this.canvas.GetComponent<RectTransform>().sizeDelta.y;
		float relativeX = eventData.pointerCurrentRaycast.screenPosition.x / Screen.width;
		float relativeY = eventData.pointerCurrentRaycast.screenPosition.y / Screen.height;
		this.potentialX = -x / 2f + relativeX * x;
		this.potentialY = -y / 2f + relativeY * y;
		// Only movable rack tiles update board hover, and they are drawn 50 units above the
		// pointer.
		if (this.canBeMoved && !this.isInBank && !base.gameObject.transform.parent.tag.Equals("discard"))
		{
			this.CheckHandHover();
			base.transform.localPosition = new Vector2(this.potentialX, this.potentialY + 50f);
			base.transform.SetAsLastSibling();
		}
		if (this.isInBank && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0 && this.gameManager.GetComponent<GameManager>().STATE == GameManager.DRAW)
		{
			base.transform.localPosition = new Vector2(this.potentialX, this.potentialY + 50f);
			base.transform.SetAsLastSibling();
		}
		if (base.gameObject.transform.parent.tag.Equals("discard") && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0 && this.gameManager.GetComponent<GameManager>().STATE == GameManager.DRAW)
		{
			GameObject pile = base.gameObject.transform.parent.gameObject;
			base.gameObject.transform.parent = GameObject.Find("Canvas").transform;
			base.transform.localPosition = new Vector2(this.potentialX, this.potentialY + 50f);
			base.gameObject.transform.parent = pile.transform;
		}
		// The collider is kept at full rack size 100x137, since every drop test in OnEndDrag
		// overlaps it with holder colliders.
		base.GetComponent<BoxCollider2D>().size = new Vector2(100f, 137f);
	}

	public void OnEndDrag(PointerEventData data)
	{
		base.GetComponent<BoxCollider2D>().size = new Vector2(100f, 137f);
		this.gameManager.GetComponent<GameManager>().isDragging = false;
		this.gameManager.GetComponent<GameManager>().lightUpJokerOnBoard(false);
		this.gameManager.GetComponent<GameManager>().bankShrink.SetActive(false);
		this.gameManager.GetComponent<GameManager>().resetHoldersColor();
		this.camera.GetComponent<Zoom>().card = null;
		this.gameManager.GetComponent<GameManager>().PlaySound("tileDrop");
		base.transform.localScale = Vector3.one;
		// While the 21 overlay is up, a drop inside local x 625..700 and y -150..150 ends the game
		// by 21. lastDiscardedJoker records whether this tile was a joker. Any other drop closes
		// the overlay and falls through to the normal checks.
		if (this.gameManager.GetComponent<GameManager>().listen21.activeSelf)
		{
			this.gameManager.GetComponent<GameManager>().listen21.SetActive(false);
			if (base.transform.localPosition.x > 625f && base.transform.localPosition.x < 700f && base.transform.localPosition.y > -150f && base.transform.localPosition.y < 150f)
			{
				if (this.isJoker)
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
		// For a draw-pile tile, the first overlapped rack slot decides. An empty slot takes the
		// card directly. An occupied one draws with null and lets CheckHandBoardDrop shift the row
		// to make room.
		if (this.isInBank && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0 && this.gameManager.GetComponent<GameManager>().STATE == GameManager.DRAW)
		{
			BoxCollider2D bc = base.gameObject.GetComponent<BoxCollider2D>();
			foreach (GameObject holder in GameObject.FindGameObjectsWithTag("tileHolderHand"))
			{
				if (bc.bounds.Intersects(holder.GetComponent<BoxCollider2D>().bounds) && holder.GetComponent<TileHolder>().tile == null)
				{
					this.gameManager.GetComponent<GameManager>().drawThisCard(base.gameObject, holder);
					this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
					this.moved = false;
					return;
				}
				if (bc.bounds.Intersects(holder.GetComponent<BoxCollider2D>().bounds) && holder.GetComponent<TileHolder>().tile != null)
				{
					this.gameManager.GetComponent<GameManager>().drawThisCard(base.gameObject, null);
					this.CheckHandBoardDrop();
					this.moved = false;
					return;
				}
			}
			// No rack slot was hit, so the card flies back to the draw-pile counter, which is
			// raised above it.
			this.startAnimate(this.gameManager.GetComponent<GameManager>().bankCountDisplay.transform.position);
			this.gameManager.GetComponent<GameManager>().bankCountDisplay.transform.SetAsLastSibling();
			this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
		}
		else
		{
			if (base.gameObject.transform.parent.tag.Equals("discard") && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0 && this.gameManager.GetComponent<GameManager>().STATE == GameManager.DRAW)
			{
				BoxCollider2D bc = base.gameObject.GetComponent<BoxCollider2D>();
				// Drawing from the discard pile always moves to PLACE, even when no empty rack
				// slot was hit. In that case DrawFromDiscard gets null.
				foreach (GameObject holder in GameObject.FindGameObjectsWithTag("tileHolderHand"))
				{
					if (bc.bounds.Intersects(holder.GetComponent<BoxCollider2D>().bounds) && holder.GetComponent<TileHolder>().tile == null)
					{
						this.gameManager.GetComponent<GameManager>().DrawFromDiscard(3, holder);
						this.gameManager.GetComponent<GameManager>().changeStateTO(GameManager.PLACE);
						this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
						return;
					}
				}
				this.gameManager.GetComponent<GameManager>().DrawFromDiscard(3, null);
				this.gameManager.GetComponent<GameManager>().changeStateTO(GameManager.PLACE);
				this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
			}
			else
			{
				// Reset so that moved afterwards reflects only this drop.
				this.moved = false;
				// Board lines are tried first, and only once player 0 has opened in PLACE. If
				// that doesn't place the tile, the rack is tried next.
				if (this.gameManager.GetComponent<GameManager>().STATE == GameManager.PLACE && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0 && this.gameManager.GetComponent<GameManager>().player[0].GetComponent<Player>().opened)
				{
					this.CheckLineBoardDrop(false);
					if (this.moved)
					{
						this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
						return;
					}
				}
				Debug.Log("wfwefwe");
				this.CheckHandBoardDrop();
				if (this.moved)
				{
					this.gameManager.GetComponent<GameManager>().PlaySound("tileDrop");
					this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
				}
				else
				{
					// Reached only when neither the board nor the rack took the tile. From PLACE
					// onward it tests, in order, the discard area, the final-discard area and the
					// caltavel pile.
					if (this.gameManager.GetComponent<GameManager>().STATE >= GameManager.PLACE && this.gameManager.GetComponent<GameManager>().currentPlayerID == 0)
					{
						Debug.Log("here");
						BoxCollider2D bc = base.gameObject.GetComponent<BoxCollider2D>();
						if (bc.bounds.Intersects(this.gameManager.GetComponent<GameManager>().discardCollider.bounds))
						{
							Debug.Log("here");
							// A discard that is refused sends the state back to DRAW. An accepted one
							// locks this tile and runs the end-of-hand check.
							if (!this.gameManager.GetComponent<GameManager>().discardCard(base.gameObject, false))
							{
								this.gameManager.GetComponent<GameManager>().changeStateTO(GameManager.DRAW);
								this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
								return;
							}
							this.gameManager.GetComponent<GameManager>().endHandCheck();
							this.gameManager.GetComponent<GameManager>().PlaySound("tileDrop");
							// A discarded tile can no longer be dragged as a rack tile.
							this.canBeMoved = false;
							this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
							return;
						}
						else
						{
							if (bc.bounds.Intersects(this.gameManager.GetComponent<GameManager>().finalDiscardCollider.bounds))
							{
								// No return follows, so after endTheTurn the caltavel-discard check
								// still runs and the tile may still be animated back.
								this.endTheTurn();
							}
							Debug.Log("nu");
							// Only the card just taken from the caltavel pile can be returned there,
							// which undoes the draw and goes back to DRAW.
							if (bc.bounds.Intersects(this.gameManager.GetComponent<GameManager>().caltavelDiscard.bounds) && base.gameObject == this.gameManager.GetComponent<GameManager>().player[0].GetComponent<Player>().lastDiscardTakenCard)
							{
								this.gameManager.GetComponent<GameManager>().moveCaltavelCardBack(false);
								this.gameManager.GetComponent<GameManager>().changeStateTO(GameManager.DRAW);
								this.gameManager.GetComponent<GameManager>().setRaycastCaltavelButton(true);
								return;
							}
						}
					}
					// Still unplaced: a movable rack tile animates back to its own holder, and any
					// line highlight left by the hover is turned off.
					if (this.canBeMoved && !this.isInBank && !base.gameObject.transform.parent.tag.Equals("discard") && !this.moved)
					{
						this.startAnimate(this.tileHolder.transform.position);
					}
					if (this.currentHover != null)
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
	/// the state goes back to DRAW. Otherwise the tile is parked on the canvas, flies to the bank
	/// counter and the turn ends.
	/// </summary>
	public void endTheTurn()
	{
		// getHandCount is asked about currentPlayerID, unlike the drop handlers, which check
		// player 0.
		if (this.gameManager.GetComponent<GameManager>().getHandCount(this.gameManager.GetComponent<GameManager>().currentPlayerID) == 1)
		{
			if (!this.gameManager.GetComponent<GameManager>().discardCard(base.gameObject, true))
			{
				this.gameManager.GetComponent<GameManager>().changeStateTO(GameManager.DRAW);
			}
			else
			{
				// Parenting to the canvas and moving to the last sibling draws the tile above the
				// board while it flies. isInBank then makes later drags treat it as a draw-pile
				// tile.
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
		// Canvas is found by name, the manager by the "manager" tag and the camera by
		// "MainCamera"; all drag handlers depend on these.
		this.canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
		this.gameManager = GameObject.FindGameObjectWithTag("manager");
		this.camera = GameObject.FindWithTag("MainCamera");
		this.canBeMoved = true;
		Debug.Log("tester aspect for 4:3" + Camera.main.aspect);
		// A 4:3 screen is detected from four fixed resolutions or an aspect within 0.001 of
		// 1.333333.
		if ((Screen.width == 1024 && Screen.height == 768) || (Screen.width == 2224 && Screen.height == 1668) || (Screen.width == 2732 && Screen.height == 2048) || (Screen.width == 2048 && Screen.height == 1536) || Mathf.Abs(Camera.main.aspect - 1.333333f) < 0.001f)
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
		if (this.animationActive)
		{
			float step = this.speed * Time.deltaTime;
			// MoveTowards never overshoots, so the tile lands exactly on targetPosition.
			base.transform.position = Vector3.MoveTowards(base.transform.position, this.targetPosition, step);
			if (Vector3.Distance(base.transform.position, this.targetPosition) < 5f)
			{
				base.gameObject.layer = 8;
			}
			else
			{
				// While still travelling, the tile is raised to the last sibling every frame so it
				// draws over others.
				base.transform.SetAsLastSibling();
			}
		}
		// Only board tiles, whose great-grandparent is named "Grid", are re-targeted at their
		// parent slot each frame and given the small board scale. The three parent reads need
		// those ancestors to exist.
		if (this.moved && !this.isHand && base.transform.parent.transform.parent.transform.parent.gameObject.name.Equals("Grid"))
		{
			this.startAnimate(base.transform.parent.position);
			base.transform.localScale = new Vector2(0.0266f, 0.0196f);
		}
	}

	private void CheckHandBoardDrop()
	{
		int row = 1;
		// The target row comes from the mouse height: above 11% of the screen height means row 0.
		// On a 1000-pixel-high screen, y = 150 picks row 0 and y = 80 picks row 1.
		if (Input.mousePosition.y > 0.110 * Screen.height)
		{
			row = 0;
		}
		else
		{
			row = 1;
		}
		BoxCollider2D bc = base.gameObject.GetComponent<BoxCollider2D>();
		// Index 0 is player 0's rack; only that player's slots are searched.
		List<GameObject> holders = this.gameManager.GetComponent<GameManager>().handTileHolder[0];
		// First pass: an overlapped empty slot in the chosen row takes the tile directly.
		for (int i = 0; i < holders.Count; i++)
		{
			if (holders[i].GetComponent<TileHolder>().rowID == row)
			{
				if (bc.bounds.Intersects(holders[i].GetComponent<BoxCollider2D>().bounds) && holders[i].GetComponent<TileHolder>().tile == null)
				{
					this.tileHolder.GetComponent<TileHolder>().tile = null;
					holders[i].GetComponent<TileHolder>().tile = base.gameObject;
					this.tileHolder = holders[i].gameObject;
					this.moved = true;
					base.GetComponent<Image>().sprite = this.actualSprite;
					this.startAnimate(this.tileHolder.transform.position);
					this.gameManager.GetComponent<GameManager>().PlaySound("tileDrop");
					return;
				}
			}
		}
		// Second pass: an overlapped occupied slot triggers a shift toward the nearest gap, which
		// frees that slot. If the row has no gap on either side, nothing moves and moved stays
		// false.
		for (int j = 0; j < holders.Count; j++)
		{
			if (holders[j].GetComponent<TileHolder>().rowID == row)
			{
				if (bc.bounds.Intersects(holders[j].GetComponent<BoxCollider2D>().bounds))
				{
					int rowID = holders[j].GetComponent<TileHolder>().rowID;
					Debug.Log(this.tileHolder.GetComponent<TileHolder>().rowID + "row ");
					// leftHolders holds the row's slots up to and including the hit slot, and
					// rightHolders holds the hit slot and everything after it, so both lists share the
					// target.
					List<GameObject> leftHolders = new List<GameObject>();
					List<GameObject> rightHolders = new List<GameObject>();
					bool passedTarget = false;
					for (int k = 0; k < holders.Count; k++)
					{
						if (holders[k].GetComponent<TileHolder>().rowID == rowID)
						{
							if (holders[j] != holders[k])
							{
								if (!passedTarget)
								{
									leftHolders.Add(holders[k]);
								}
								else
								{
									rightHolders.Add(holders[k]);
								}
							}
							else
							{
								leftHolders.Add(holders[j]);
								rightHolders.Add(holders[j]);
								passedTarget = true;
							}
						}
					}
					Debug.Log(leftHolders.Count + " si " + rightHolders.Count);
					// The search starts just left of the target and walks left. With left = [A,
					// empty, B, C] where C is the target, l = 1 is the gap; B moves to slot 1, C
					// moves to slot 2, and slot 3 is free.
					for (int l = leftHolders.Count - 2; l >= 0; l--)
					{
						if (leftHolders[l].GetComponent<TileHolder>().tile == null)
						{
							// Each tile moves one slot toward the gap. This frees the target, the
							// last entry of leftHolders, for the dropped tile.
							for (int m = l; m <= leftHolders.Count - 2; m++)
							{
								GameObject tile = leftHolders[m + 1].GetComponent<TileHolder>().tile;
								leftHolders[m].GetComponent<TileHolder>().tile = tile;
								tile.GetComponent<TileScript>().tileHolder = leftHolders[m];
								tile.GetComponent<TileScript>().startAnimate(tile.GetComponent<TileScript>().tileHolder.transform.position);
							}
							this.tileHolder.GetComponent<TileHolder>().tile = null;
							leftHolders[leftHolders.Count - 1].GetComponent<TileHolder>().tile = base.gameObject;
							this.tileHolder = leftHolders[leftHolders.Count - 1].gameObject;
							this.startAnimate(this.tileHolder.transform.position);
							this.gameManager.GetComponent<GameManager>().PlaySound("tileDrop");
							this.moved = true;
							return;
						}
					}
					// The left side has no gap, so the search goes right and tiles shift right,
					// again freeing rightHolders[0], the target.
					for (int n = 1; n < rightHolders.Count; n++)
					{
						if (rightHolders[n].GetComponent<TileHolder>().tile == null)
						{
							// With right = [T, X, empty], n = 2: X moves to slot 2, then T moves
							// to slot 1, leaving rightHolders[0] free.
							for (int m = n - 1; m >= 0; m--)
							{
								GameObject tile = rightHolders[m].GetComponent<TileHolder>().tile;
								rightHolders[m + 1].GetComponent<TileHolder>().tile = tile;
								tile.GetComponent<TileScript>().tileHolder = rightHolders[m + 1];
								tile.GetComponent<TileScript>().startAnimate(tile.GetComponent<TileScript>().tileHolder.transform.position);
							}
							this.tileHolder.GetComponent<TileHolder>().tile = null;
							rightHolders[0].GetComponent<TileHolder>().tile = base.gameObject;
							this.tileHolder = rightHolders[0].gameObject;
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

	private void CheckHandHover()
	{
		BoxCollider2D bc = base.gameObject.GetComponent<BoxCollider2D>();
		// Every board marker (child 1) is hidden first, so only the line under the tile can end up
		// highlighted.
		foreach (GameObject holder in GameObject.FindGameObjectsWithTag("tileHolderBoard"))
		{
			holder.transform.GetChild(1).gameObject.SetActive(false);
		}
		foreach (GameObject holder in GameObject.FindGameObjectsWithTag("tileHolderBoard"))
		{
			// The first overlapped holder wins: its whole line is highlighted and its own marker
			// is hidden again.
			if (bc.bounds.Intersects(holder.GetComponent<BoxCollider2D>().bounds))
			{
				this.HighLightWholeLine(holder, true);
				holder.transform.GetChild(1).gameObject.SetActive(false);
				this.currentHover = holder;
				return;
			}
		}
		// Nothing overlapped, so a later drop won't try the board.
		this.currentHover = null;
	}

	private void CheckLineBoardDrop(bool justCheck)
	{
		if (this.currentHover != null)
		{
			// The line is the hovered holder's parent; its children are the slots.
			GameObject line = this.currentHover.gameObject.transform.parent.gameObject;
			// Jokers on the line are tried from the last slot back, and the first successful swap
			// ends the drop.
			for (int i = line.transform.childCount - 1; i >= 0; i--)
			{
				if (line.transform.GetChild(i).GetComponent<TileHolder>().tile != null && line.transform.GetChild(i).GetComponent<TileHolder>().tile.GetComponent<TileScript>().isJoker && this.checkJokerGridTileHolder(line.transform.GetChild(i).gameObject, justCheck))
				{
					return;
				}
			}
			// An empty or non-joker hovered slot gets a normal placement, with aproach set so a
			// nearby free slot is chosen.
			if (this.currentHover.GetComponent<TileHolder>().tile == null || (this.currentHover.GetComponent<TileHolder>().tile != null && !this.currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().isJoker))
			{
				this.aproach = true;
				this.checkGridTileHolder(this.currentHover, justCheck, false);
				this.aproach = false;
			}
		}
		// Cleared on every path, so each drop starts without a stale hover.
		this.currentHover = null;
	}

	public bool checkGridTileHolder(GameObject currentHover, bool justCheck, bool greenMode)
	{
		// Saved so that any failed trial can put the tile back where it was.
		GameObject previousHolder = this.tileHolder;
		if (this.aproach)
		{
			int siblingIndex = currentHover.gameObject.transform.GetSiblingIndex();
			// For an empty hovered slot, the tile goes next to existing tiles. It takes the slot
			// just right of the nearest tile on the left, or else the slot just left of the
			// nearest tile on the right. With tiles in slots 2 and 3 and a hover on 6, it picks
			// slot 4; on an empty line the hovered slot stays.
			if (currentHover.GetComponent<TileHolder>().tile == null)
			{
				bool found = false;
				GameObject line = currentHover.gameObject.transform.parent.gameObject;
				for (int i = siblingIndex - 1; i >= 0; i--)
				{
					if (line.transform.GetChild(i).GetComponent<TileHolder>().tile != null)
					{
						currentHover = line.transform.GetChild(i + 1).gameObject;
						found = true;
						break;
					}
				}
				if (!found)
				{
					for (int j = siblingIndex + 1; j < line.transform.childCount; j++)
					{
						if (line.transform.GetChild(j).GetComponent<TileHolder>().tile != null)
						{
							currentHover = line.transform.GetChild(j - 1).gameObject;
							found = true;
							break;
						}
					}
				}
			}
			else
			{
				Debug.Log("HEREEE");
				// For an occupied non-joker slot, the nearest free slot on the left is tried and
				// validated first. If that fails, the nearest free slot on the right is chosen and
				// checked by the general test below.
				if (currentHover.GetComponent<TileHolder>().tile != null && !currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().isJoker)
				{
					bool found = false;
					GameObject line = currentHover.gameObject.transform.parent.gameObject;
					for (int k = siblingIndex - 1; k >= 0; k--)
					{
						if (line.transform.GetChild(k).GetComponent<TileHolder>().tile == null)
						{
							currentHover = line.transform.GetChild(k).gameObject;
							found = true;
							break;
						}
					}
					if (found)
					{
						this.MoveOnThisTileHolder(currentHover.gameObject, false);
						if (!this.isLineValid(currentHover.gameObject.transform.parent.gameObject))
						{
							this.moveToPreviousTileHolder(previousHolder, false);
							found = false;
						}
					}
					if (!found)
					{
						Debug.Log("HERE 2");
						for (int l = siblingIndex + 1; l < line.transform.childCount; l++)
						{
							if (line.transform.GetChild(l).GetComponent<TileHolder>().tile == null)
							{
								currentHover = line.transform.GetChild(l).gameObject;
								found = true;
								break;
							}
						}
						// A full line has no slot for the tile, so it stays where it was.
						if (!found)
						{
							return false;
						}
					}
				}
			}
		}
		this.MoveOnThisTileHolder(currentHover.gameObject, false);
		bool result;
		// The trial move is undone when getHandCount(0) reports zero afterwards or the line no
		// longer forms a valid set.
		if (this.gameManager.GetComponent<GameManager>().getHandCount(0) == 0 || !this.isLineValid(currentHover.gameObject.transform.parent.gameObject))
		{
			this.moveToPreviousTileHolder(previousHolder, false);
			result = false;
		}
		else
		{
			// greenMode only tests: the tile goes back to its old slot but true is still returned.
			// Otherwise the tile is parented into the slot.
			if (greenMode)
			{
				this.moveToPreviousTileHolder(previousHolder, false);
			}
			else
			{
				base.transform.SetParent(currentHover.transform);
			}
			result = true;
		}
		return result;
	}

	public bool checkJokerGridTileHolder(GameObject currentHover, bool justCheck)
	{
		bool result;
		// A swap happens only when a non-joker is dropped on a slot holding a joker; every other
		// case returns false.
		if (currentHover.GetComponent<TileHolder>().tile != null)
		{
			if (this.isJoker)
			{
				result = false;
			}
			else
			{
				if (currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().isJoker)
				{
					int number = currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().number;
					int color = currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().color;
					// The board joker briefly takes the dragged tile's number and colour as a
					// plain tile, and the line is validated in that state.
					currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().isJoker = false;
					currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().number = this.number;
					currentHover.GetComponent<TileHolder>().tile.GetComponent<TileScript>().color = this.color;
					Debug.Log("swaped joker");
					if (this.isLineValid(currentHover.gameObject.transform.parent.gameObject))
					{
						Debug.Log("e valid");
						// On success, sprites are traded: the board tile shows the real face
						// upright, and the dragged tile takes the joker sprite rotated 180 degrees
						// and becomes a joker. The dragged tile's own number and colour are left
						// unchanged.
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

	private bool isLineValid(GameObject line)
	{
		// Tiles are gathered in holder order, and a tile after an empty slot that follows a tile
		// fails at once. Leading and trailing empties are allowed: [_, A, B, _] passes this step,
		// [A, _, B] does not.
		bool seenTile = false;
		bool seenGap = false;
		List<GameObject> tiles = new List<GameObject>();
		foreach (GameObject holder in line.GetComponent<LineBoard>().tileHolder)
		{
			if (holder.GetComponent<TileHolder>().tile != null)
			{
				tiles.Add(holder.GetComponent<TileHolder>().tile);
				seenTile = true;
				if (seenGap)
				{
					return false;
				}
			}
			else
			{
				if (seenTile)
				{
					seenGap = true;
				}
			}
		}
		bool result;
		// The gathered tiles pass as a sequence or a group of three or more; a line with exactly
		// two child transforms may also pass as a pair.
		if (this.gameManager.GetComponent<GameManager>().isSequence(tiles, true) > 0)
		{
			result = true;
		}
		else
		{
			if (this.gameManager.GetComponent<GameManager>().isPairOf3OrMore(tiles) > 0)
			{
				result = true;
			}
			else
			{
				if (line.transform.childCount == 2)
				{
					result = this.gameManager.GetComponent<GameManager>().isPairOf2(tiles);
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
		// The old holder is freed before the new one is claimed, and the tile is locked and shrunk
		// to the 35x50 board size.
		this.tileHolder.GetComponent<TileHolder>().tile = null;
		newTileHolder.GetComponent<TileHolder>().tile = base.gameObject;
		this.tileHolder = newTileHolder.gameObject;
		this.moved = true;
		this.canBeMoved = false;
		base.GetComponent<Image>().sprite = this.actualSprite;
		base.GetComponent<RectTransform>().sizeDelta = new Vector2(35f, 50f);
		this.isHand = false;
		// With playSound it animates there and is parented to the slot. Without it, used by trial
		// moves, it only jumps to the slot's position.
		if (playSound)
		{
			this.gameManager.GetComponent<GameManager>().PlaySound("tileDrop");
			this.startAnimate(this.tileHolder.transform.position);
			base.transform.SetParent(this.tileHolder.transform);
		}
		else
		{
			base.transform.position = this.tileHolder.transform.position;
		}
	}

	public void moveToPreviousTileHolder(GameObject oldTileHolder, bool playSound)
	{
		// This undoes MoveOnThisTileHolder: the tile is movable again, uses rack size 100x137 and
		// counts as a hand tile. A trial move never reparented, so putting the position back is
		// enough.
		this.tileHolder.GetComponent<TileHolder>().tile = null;
		this.tileHolder = oldTileHolder;
		this.tileHolder.GetComponent<TileHolder>().tile = base.gameObject;
		this.moved = false;
		this.canBeMoved = true;
		base.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 137f);
		this.isHand = true;
		if (playSound)
		{
			this.gameManager.GetComponent<GameManager>().PlaySound("tileDrop");
			this.startAnimate(this.tileHolder.transform.position);
		}
		else
		{
			base.transform.position = this.tileHolder.transform.position;
		}
	}

	public int getValue()
	{
		int result;
		// A real or false joker numbered above 13 counts as 1: 14 gives 1, 7 gives 7. Other tiles
		// return number as is.
		if (this.isJoker || this.isFalseJoker)
		{
			if (this.number <= 13)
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

	public void HighLightWholeLine(GameObject tileHolder, bool mode)
	{
		// Every line whose holder list contains the given holder has marker child 1 of each of its
		// holders set to mode.
		for (int i = 0; i < this.gameManager.GetComponent<GameManager>().line.Count; i++)
		{
			if (this.gameManager.GetComponent<GameManager>().line[i].GetComponent<LineBoard>().tileHolder.Contains(tileHolder))
			{
				foreach (GameObject holder in this.gameManager.GetComponent<GameManager>().line[i].GetComponent<LineBoard>().tileHolder)
				{
					holder.transform.GetChild(1).gameObject.SetActive(mode);
				}
			}
		}
	}

	private enum Color
	{
		BLUE,
		YELLOW,
		RED,
		BLACK
	}
}
