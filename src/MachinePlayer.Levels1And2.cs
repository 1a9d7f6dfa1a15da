/*
 * Plays the machine's turn in a mill-style game. nextPlay0 and nextPlay1 place a random reserve
 * piece from MyBackCoins while any remain, and otherwise move a piece already on the board. After
 * either kind of move, landing on a mill starts a capture. For board moves, ToMoveOnTheBoard1
 * tries three options in order: a move that closes a line (WillMakeTrio), then a move out of an
 * existing mill (WillBreakATrio), then justASingleMove. The Player1 fields iswastrio, postrio and
 * nbdeplacement are written by traitementIfTrio before a mill is broken and read by the
 * line-closing checks. All moves go through move, which reparents the piece and records lastMoved.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * player-1 --> robot blue
 * player-2 --> human red 
 */
public partial class MachinePlayer : MonoBehaviour {

	/// <summary>
	/// Returns a two-item list, the piece to move and the free spot to move it to, or null. A free
	/// spot qualifies when getNextPosition, applied to an own-coloured neighbour of the spot and
	/// one of that neighbour's same-coloured neighbours, yields the spot itself. The moving piece
	/// must be a different own-coloured neighbour of the spot.
	/// </summary>
	public List<GameObject> WillMakeTrio()
	{
		GameObject col =null, trio = null,voisinTrio=null;

		List<GameObject> free = FreePositions();
		if (free != null && free.Count != 0)
		{
			for (int i = 0; i < free.Count; i++)
			{
				// Free spots are tried in list order, and the first spot with a usable piece wins.
				GameObject pos = free[i];//free H9
				List<GameObject> voisinsCoulores = GameManager.instance.VoisinsDeCouleur(pos,MyColour);
				if (voisinsCoulores != null && voisinsCoulores.Count != 0)
				{
					for (int j = 0; j < voisinsCoulores.Count; j++)
					{
						GameObject voisinColour = voisinsCoulores[j];//B7
						List<GameObject> voisinsMemeCouleur = GameManager.instance.VoisinsMemeCouleur(voisinColour);

						bool lineFound = false;
						if (voisinsMemeCouleur != null && voisinsMemeCouleur.Count != 0)
						{
							for (int k = 0; k < voisinsMemeCouleur.Count; k++)
							{
								GameObject voisinMemeCouleur = voisinsMemeCouleur[k];//A7
								if (getNextPosition(voisinColour, voisinMemeCouleur) == pos)
								{
									lineFound = true;
									break;
								}
							}
							if (lineFound)
							{
								// The same query as voisinsCoulores. It needs at least two
								// entries: one is voisinColour, which stays in the line, and
								// another is the piece that moves in.
								List<GameObject> seconds = GameManager.instance.VoisinsDeCouleur(pos, MyColour);

								if(seconds.Count>1)
								{
									for (int l = 0; l < seconds.Count; l++)
									{
										voisinTrio = seconds.ToArray()[l];
										if (voisinTrio != voisinColour)//B1
										{
											GameObject sec = voisinTrio.transform.GetChild(0).gameObject;

											// The piece is accepted if it was never flagged by
											// traitementIfTrio, or has moved at least twice since
											// then, or is heading somewhere other than postrio, or
											// getifisonlyfree returns 1. Otherwise a piece that
											// just left a mill is kept from stepping straight back
											// in.
											if (!sec.GetComponent<Player1>().iswastrio || sec.GetComponent<Player1>().nbdeplacement >= 2
												|| (sec.GetComponent<Player1>().iswastrio == true && pos.name.ToString() != sec.GetComponent<Player1>().postrio
												|| GameManager.instance.getifisonlyfree(sec.transform.parent.name.ToString(), "PieceForPlayer1") == 1))//il y a deplacement libre  
											{
												// The flags are cleared here, during the search
												// itself, once the two-move count is reached, so
												// they stay cleared even if a different move is
												// finally played.
												if (sec.GetComponent<Player1>().iswastrio == true && sec.GetComponent<Player1>().nbdeplacement >= 2)
												{
													sec.GetComponent<Player1>().iswastrio = false;
													sec.GetComponent<Player1>().postrio = string.Empty;
												}
												trio = voisinColour;
												break;
											}
										}
									}
								}
							}
						}
						if (trio != null)
						{
							break;
						}
					}
					if (trio != null)
					{
						col = pos;
						break;
					}
				}
			}

			if (col != null && trio != null)
			{
				List<GameObject> obj = new List<GameObject>();
				// voisinTrio still holds the accepted neighbour because the loop broke right after
				// choosing it. Its child 0 is the piece, and the spot is its parent.
				obj.Add(voisinTrio.transform.GetChild(0).gameObject);
				obj.Add(col);
				return obj;
			}
			else
				return null;
		}
		return null;
	}
	/// <summary>
	/// Returns the piece on the first own-coloured spot that is in a mill and sits next to a free
	/// spot, paired with that free spot, or null. col keeps the free spot of the matching iteration
	/// because the outer loop breaks at once.
	/// </summary>
	public List<GameObject> WillBreakATrio()
	{
		GameObject trio = null, col = null;
		List<GameObject> free = FreePositions();
		if (free != null && free.Count != 0)
		{
			for (int i = 0; i < free.Count; i++)
			{
				col = free[i];
				List<GameObject> voisinsCoulores = GameManager.instance.VoisinsDeCouleur(col, MyColour);
				if (voisinsCoulores != null && voisinsCoulores.Count != 0)
				{
					for (int j = 0; j < voisinsCoulores.Count; j++)
					{
						if (GameManager.instance.Mill(voisinsCoulores[j]))
						{
							trio = voisinsCoulores[j];
							break;
						}
					}
					if (trio != null)
					{
						break;
					}
				}
			}

			if (trio != null)
			{
				List<GameObject> obj = new List<GameObject>();
				obj.Add(trio.transform.GetChild(0).gameObject);
				obj.Add(col);
				return obj;
			}
			else
				return null;
		}
		return null;
	}

	/// <summary>
	/// Returns a two-item list of piece and destination, or null. Lists are read as pairs at even
	/// and odd indexes. WillMakeTrio returns a single pair, so the loop body runs once, with i = 0.
	/// </summary>
	public List<GameObject> ToMoveOnTheBoard1()
	{
		List<GameObject> list = WillMakeTrio();
		if (list != null && list.Count >= 2)
		{
			Debug.Log("on des trouve un trio " + list.Count);

			int i = 0; GameObject pos = null;
			bool find = false;
			for (; i < list.Count-1; i += 2)
			{ 
				pos = list.ToArray()[i];
				GameObject col = list.ToArray()[i + 1];
				Debug.LogWarning("deplacement "+pos.GetComponent<Player1>().nbdeplacement);
				// Repeats WillMakeTrio's acceptance test. If it fails here, i stays 0 and find
				// stays false, so the code falls through to WillBreakATrio.
				if (!pos.GetComponent<Player1>().iswastrio || pos.GetComponent<Player1>().nbdeplacement >= 2
					 || (pos.GetComponent<Player1>().iswastrio == true && col.name.ToString() != pos.GetComponent<Player1>().postrio 
					|| GameManager.instance.getifisonlyfree(pos.transform.parent.name.ToString(), "PieceForPlayer1") == 1))
				{
					if (pos.GetComponent<Player1>().iswastrio == true && pos.GetComponent<Player1>().nbdeplacement >= 2)
					{
						pos.GetComponent<Player1>().iswastrio = false;
						pos.GetComponent<Player1>().postrio = string.Empty;
					}
					Debug.LogWarning("va former de trio!!" + pos.transform.parent.name + " To " + col.name);
					Debug.LogWarning("nbdeplacement :" + pos.GetComponent<Player1>().nbdeplacement);
					Debug.LogWarning("iswastrio :" + pos.GetComponent<Player1>().iswastrio);
					Debug.LogWarning("postrio :" + pos.GetComponent<Player1>().postrio);
					Debug.LogWarning("nbdeplacement :" + pos.GetComponent<Player1>().nbdeplacement);
					find = true;
					break;

				}
			}
			if (find)
			{
				Debug.LogWarning("va former de trio!!" + list.ToArray()[i].name + " To " + list.ToArray()[i + 1].name);


				List<GameObject> obj = new List<GameObject>();
				obj.Add(list.ToArray()[i]);
				obj.Add(list.ToArray()[i + 1]);
				return obj;
			}

			Debug.LogWarning("peut pas former de trio!!");
		}

		list = WillBreakATrio();
		if (list == null || list.Count < 2)
		{
			list = justASingleMove();
			if (list == null)
			{
				return null;
			}
			else
				return list;
		}
		else
		{
			// Tells nextPlay0 and nextPlay1 to call traitementIfTrio before this move is played.
			willBreak = true;

			return list;
		}
	}
	/// <summary>
	/// Scans the 24 children of the "Game" object as board spots. Each spot holding a
	/// PieceForPlayer1 that is in a mill gets flagged, its postrio set to the spot's name, and its
	/// move count reset to 0. This is called before a mill is broken, so the leaving piece
	/// remembers the spot it may not return to.
	/// </summary>
	public void traitementIfTrio()
	{
		Debug.LogWarning("traitementIfTrio");
		GameObject game = GameObject.Find("Game");
		for (int i = 0; i < 24; i++)

		{
			if (game.transform.GetChild(i).transform.childCount > 0 && game.transform.GetChild(i).transform.GetChild(0).name.Equals("PieceForPlayer1")
				&& GameManager.instance.Mill(game.transform.GetChild(i).gameObject))
			{
				game.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player1>().iswastrio = true;
				game.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player1>().postrio = game.transform.GetChild(i).gameObject.name;
				game.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Player1>().nbdeplacement = 0;

			}
		}
	}
	/// <summary>
	/// Moves movedItem onto nextPosition. When tourCapture is set, movedItem is taken to be a
	/// captured Player2 piece: the old spot is highlighted and that piece's start data is updated.
	/// Otherwise movedItem must carry Player1, or only an error is logged.
	/// </summary>
	public void move(GameObject movedItem, GameObject nextPosition)
	{
        HighlightOwnedGameObj.highlight = true;
		if (tourCapture)
		{
			HighlightOwnedGameObj.objectToHightLight = movedItem.transform.parent.gameObject;
		}
		else
		{
			HighlightOwnedGameObj.objectToHightLight = movedItem;
		}
		movedItem.transform.SetParent(nextPosition.transform);
		movedItem.transform.position = nextPosition.transform.position;
		if (tourCapture)
		{
			tourCapture = false;
			justCaptured = true;
			movedItem.GetComponent<Player2>().startedParent = nextPosition.transform;
			movedItem.GetComponent<Player2>().startedPosition = nextPosition.transform.position;
		}
		else
			if (movedItem.GetComponent<Player1>() != null)
		{
			Transform lastPosition = movedItem.GetComponent<Player1>().startedParent;
			movedItem.GetComponent<Player1>().startedParent = nextPosition.transform;
			movedItem.GetComponent<Player1>().startedPosition = nextPosition.transform.position;
			// MyBackCoins is still non-empty here even for the last reserve piece, because the
			// nextPlay methods remove the coin only after calling move. This hides the reserve
			// slot the piece came from.
			if (MyBackCoins.Count > 0)//pas encore fini
			{
				lastPosition.gameObject.SetActive(false);
			}

		}
		else
		{
			Debug.LogError("Erreur");
		}
		// Shifts the move history (before, lastMoved) and resets the idle timer for every move,
		// captures included.
		before = lastMoved;
		lastMoved = movedItem;
		TimeFromLastPlay = 0;
	}
	/// <summary>
	/// Plays one turn with the *0 helpers. In the placement phase it tries getMyNextMove0 first and
	/// getNextOppositeMove0 second. In the board phase it picks a random pair from
	/// ToMoveOnTheBoard0, then checks for a mill at the destination.
	/// </summary>
	public void nextPlay0()
	{
		GameObject movedItem = null;
		GameObject nextPosition = null;


		if (MyBackCoins.Count > 0)
		{
			nextPosition = getMyNextMove0();
			if (nextPosition == null)
			{
				nextPosition = getNextOppositeMove0();
			}
			GameObject movingObj = MyBackCoins.ToArray()[Random.Range(0, MyBackCoins.Count)];
			move(movingObj, nextPosition);
			MyBackCoins.Remove(movingObj);
		}
		else
		{
			List<GameObject> list = ToMoveOnTheBoard0();
			if (list != null && list.Count >= 2)
			{


				if (list.Count > 2)
				{
					// Maps a random index to its pair. For example, with 6 items, nb = 3 is odd,
					// so items 2 and 3 are used; nb = 4 is even, so items 4 and 5 are used.
					int nb = Random.Range(0, list.Count);
					if (nb % 2 == 0)
					{
						movedItem = list.ToArray()[nb];
						nextPosition = list.ToArray()[nb + 1];
					}
					else
					{
						 movedItem = list.ToArray()[nb - 1];
						 nextPosition = list.ToArray()[nb];

					}
				}
				else {

					movedItem = list.ToArray()[0];
					nextPosition = list.ToArray()[1];
				}

				if (willBreak)
				{
					traitementIfTrio();
					willBreak = false;
				}

				move(movedItem, nextPosition);
				GameManager.instance.setdeplacement1("PieceForPlayer1");
			}
			else
			{
				Debug.Log("GAME OVER! No more possible move!");
			}

		}
		// Capture0 runs with GameManager.capturing set to 1 and tourCapture set, so its move takes
		// the capture branch.
		if (GameManager.instance.Mill(nextPosition))
		{
			tourCapture = true;
			GameManager.instance.capturing = 1;
			this.Capture0();
			GameManager.instance.capturing = 0;
		}
		GameManager.instance.checkIfGameOver();
	}

	/// <summary>
	/// Returns a spot to block the opponent, or null. It first takes the first non-null
	/// getNextPosition over an opponent spot and one of its same-coloured neighbours. Failing that,
	/// it takes a free spot whose ColouredCouple result for OppositeColour has more than two
	/// entries.
	/// </summary>
	public GameObject getNextOppositeMove()
	{
		List<GameObject> voisins;
		List<GameObject> oppositePositions = null;
		GameObject col = null;
		bool bTrouve = false;
		oppositePositions = ColouredPositions(OppositeColour);
		if (oppositePositions != null && oppositePositions.Count != 0)
		{
			for (int i = 0; i < oppositePositions.Count && !bTrouve; i++)
			{
				GameObject pos = oppositePositions.ToArray()[i];

				voisins = GameManager.instance.VoisinsMemeCouleur(pos);
				if (voisins != null && voisins.Count != 0)
				{
					for (int j = 0; j < voisins.Count; j++)
					{
						GameObject nPos = voisins.ToArray()[j];
						col = getNextPosition(pos, nPos);

						if (col != null)
						{
							// Setting j to the count ends the inner loop, and bTrouve ends the
							// outer one, so the first hit is kept.
							j = voisins.Count;
							bTrouve = true;
						}
					}
				}
			}
		}
		if (!bTrouve)
		{
			GameObject oppositePosition = null;
			List<GameObject> free = FreePositions();
			if (free.Count != 0)
			{
				for (int j = 0; j < free.Count && !bTrouve; j++)
				{
					oppositePosition = free.ToArray()[j];
					if (ColouredCouple(oppositePosition, OppositeColour) != null && ColouredCouple(oppositePosition, OppositeColour).Count > 2)
					{
						bTrouve = true;
						col = oppositePosition;
					}
				}
			}
		}

		if (bTrouve)
			return col;
		
		else
			return null;

	}

	/// <summary>
	/// Picks a placement spot through fallbacks, each using random order. It first tries
	/// getNextPosition over an own spot and a same-coloured neighbour. Next, at level 2 only, a
	/// free spot with a non-null ColouredCouple for MyColour. Then a free neighbour of an own spot
	/// for which getNextPosition is non-null. Then, at level 2 only, a free corner with a free
	/// neighbour. Last, any free spot.
	/// </summary>
	public GameObject getMyNextMove()
	{
		List<GameObject> ownPositions = null;
		GameObject col = null;
		List<GameObject> voisins;
		ownPositions = null;
		col = null;
		List<GameObject> tabvide = new List<GameObject>();
		ownPositions = ColouredPositions(MyColour);

		while (ownPositions.Count != 0)
		{
			GameObject ownPosition = ownPositions.ToArray()[Random.Range(0, ownPositions.Count)];
			voisins = GameManager.instance.VoisinsMemeCouleur(ownPosition);
			while (voisins.Count != 0)
			{
				GameObject aVoir = voisins.ToArray()[Random.Range(0, voisins.Count)];
				col = getNextPosition(ownPosition, aVoir);
				if (col == null)
				{
					voisins.Remove(aVoir);
				}
				else
				{
					return col;
				}

			}

			ownPositions.Remove(ownPosition);
		}
		GameObject g = null;
		if (level == 2)
		{
			List<GameObject> freePositions = FreePositions();
			while (freePositions.Count != 0)
			{
				g = freePositions.ToArray()[Random.Range(0, freePositions.Count)];
				var otherCoins = ColouredCouple(g, MyColour);
				if (otherCoins == null)
				{
					freePositions.Remove(g);
				}
				else
				{
					col = g;
					break;
				}
			}
			// This is reached with an empty list only when no spot matched. After the break the
			// list still holds entries, so g keeps the chosen spot.
			if (freePositions.Count == 0)
				g = null;
		}
		else
		{
			g = null;
		}


		if (g == null)
		{
			tabvide = ColouredPositions(MyColour);
			while (tabvide.Count != 0)
			{
				GameObject ownPos = tabvide.ToArray()[Random.Range(0, tabvide.Count)];
				voisins = GameManager.instance.VoisinsLibre(ownPos);
				while (voisins.Count != 0)
				{
					g = voisins[Random.Range(0, voisins.Count)];
					col = g;
					// The free neighbour g itself is returned, not the result of getNextPosition.
					// That result only has to be non-null.
					if (getNextPosition(ownPos, g) == null)
						voisins.Remove(g);
					else
					{
						return col;
					}
				}
				tabvide.Remove(ownPos);
			}


			g = null;
			if (level == 2)
			{
				List<GameObject> corners = freeCorners();

				while (corners.Count != 0)
				{
					g = corners.ToArray()[Random.Range(0, corners.Count)];
					List<GameObject> neighbors1 = GameManager.instance.VoisinsLibre(g);
					if (neighbors1.Count == 0)
						corners.Remove(g);
					else
					{
						col = g;
						break;
					}
				}
				if (corners.Count == 0)
					g = null;

			}
			else
				g = null;

			if (g == null)
			{
				// Last resort: a uniformly random free spot. Whatever earlier steps stored in col
				// is overwritten.
				col = FreePositions().ToArray()[Random.Range(0, FreePositions().Count)];
			}
		}


		return col;
	}

	//pour choisir le coin ou la piece rivale a capturer
	public GameObject getElementToCapture()
	{
		List<GameObject> voisinsLibres = null;
		GameObject elementToCapture = null;

		// max starts at 0, so the first eligible piece is always taken. Because of the >= test, a
		// later piece with an equal neighbour count replaces it, and the pieces are visited in
		// random order.
		int max = 0;

		voisinsLibres = this.ColouredPositions(OppositeColour);

		while (voisinsLibres.Count != 0)
		{
			GameObject voisinLibre = voisinsLibres.ToArray()[Random.Range(0, voisinsLibres.Count)];
			if (GameManager.instance.Mill(voisinLibre))
			{
				// A piece in a mill is a candidate only when nbTriosRouges equals the opponent's
				// piece count. Otherwise mill pieces are skipped, and the result is null when
				// every opponent piece is in a mill.
				if (nbTriosRouges == this.ColouredPositions(OppositeColour).Count)
				{
					if (GameManager.instance.VoisinsDeCouleur(voisinLibre, MyColour).Count >= max)
					{
						elementToCapture = voisinLibre;
						max = GameManager.instance.VoisinsDeCouleur(voisinLibre, MyColour).Count;
					}
					voisinsLibres.Remove(voisinLibre);
				}
				else
				{
					voisinsLibres.Remove(voisinLibre);
				}
			}
			else
			{
				if (GameManager.instance.VoisinsDeCouleur(voisinLibre, MyColour).Count >= max)
				{
					elementToCapture = voisinLibre;
					max = GameManager.instance.VoisinsDeCouleur(voisinLibre, MyColour).Count;
				}
				voisinsLibres.Remove(voisinLibre);
			}
		}

		return elementToCapture;
	}

	// fonction permettant a la machine de fair une capture
	public void Capture1()
	{
		// Returns null when no opponent piece is eligible, and then nothing is moved.
		GameObject capturedToken = getElementToCapture();//the element to capture
		// The captured piece is moved only when both a target and a keep point exist; otherwise
		// the turn still clears tourCapture and Player1MustCapture.
		GameObject nextPosition = this.TokeepPosition();
		if (capturedToken != null && nextPosition != null)
		{
			this.move(capturedToken.transform.GetChild(0).gameObject, nextPosition);
		}

		var redCoins = ColouredPositions(OppositeColour);
		if (redCoins.Count == 0)
		{
			Debug.Log("GAME OVER! Red player has no more coin on the board");
		}

		// Ends the capture turn whether or not a piece was taken.
		tourCapture = false;
		GameManager.instance.Player1MustCapture = false;
	}

	/// <summary>
	/// Plays one turn for the level-1 and level-2 strategies. Placement tries blocking the opponent
	/// before building its own line. A board move needs exactly one pair from ToMoveOnTheBoard1,
	/// and the move is counted with setdeplacement1.
	/// </summary>
	public void nextPlay1()
	{
		GameObject movedItem = null;
		GameObject nextPosition = null;


		if (MyBackCoins.Count > 0)
		{
			nextPosition = getNextOppositeMove();
			if (nextPosition == null)
			{
				nextPosition = getMyNextMove();
			}
			GameObject movingObj = MyBackCoins.ToArray()[Random.Range(0, MyBackCoins.Count)];
			move(movingObj, nextPosition);
			MyBackCoins.Remove(movingObj);
		}
		else
		{
			List<GameObject> list=ToMoveOnTheBoard1();



			if (list!=null&&list.Count ==2)
			{
				movedItem = list.ToArray()[0];
				nextPosition = list.ToArray()[1];
				if (willBreak)
				{
					traitementIfTrio();
					willBreak = false;
				}

				move(movedItem, nextPosition);
				GameManager.instance.setdeplacement1("PieceForPlayer1");
			}
			else
			{
				Debug.Log("GAME OVER! No more possible move!");
			}
		}

		// nextPosition is the spot just filled. Landing on a mill starts Capture1, with
		// GameManager.capturing set to 1 only for the duration of the call.
		if (GameManager.instance.Mill(nextPosition))
		{

			tourCapture = true;
			GameManager.instance.capturing = 1;
			this.Capture1();
			GameManager.instance.capturing = 0;
		}


		GameManager.instance.checkIfGameOver();
	}
}
