/*
 * Chooses and plays the machine player's turn: placing a piece from MyBackCoins while that list
 * has entries, otherwise moving a piece on the board, then capturing when
 * GameManager.instance.Mill reports on the piece's new position. Candidate lists are built by
 * scanning FreePositions or ColouredPositions against CanMakeAtrio, VoisinsDeCouleur and
 * VoisinsLibre, and nextPlay2 and ToMoveOnTheBoard2 try these strategies in a fixed priority
 * order, picking at random within the first one that yields anything. Move lists hold flat
 * (departure piece, arrival position) pairs at even and odd indices. Several methods whose names
 * end in 2 keep only the entries that occur most often in their list. The turn shares the
 * tourCapture and willBreak fields and the GameManager capturing and Player1MustCapture flags.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class MachinePlayer : MonoBehaviour {
	/// <summary>
	/// Placement targets for this player: every free position for which CanMakeAtrio with
	/// MyColourName returns a non-empty list. Returns an empty list when there are no free
	/// positions.
	/// </summary>
	public List<GameObject> MyPlayIfTrio() {
		List<GameObject> aList = new List<GameObject>();
		List<GameObject> theFreePositions = this.FreePositions();

		if (theFreePositions.Count != 0) {
			foreach (GameObject aFreePosition in theFreePositions) {
				if (this.CanMakeAtrio(aFreePosition, MyColourName).Count != 0) {
					aList.Add(aFreePosition);
				}
			}
		}

		return aList;
	}

	/// <summary>
	/// Same scan as MyPlayIfTrio but with OppositeColourName, giving the free positions the
	/// opponent could use for a trio; nextPlay2 places there to take the spot first.
	/// </summary>
	public List<GameObject> PlayIfOppositeWillTrio() {
		List<GameObject> aList = new List<GameObject>();
		List<GameObject> theFreePositions = this.FreePositions();

		if (theFreePositions.Count != 0) {
			foreach (GameObject aFreePosition in theFreePositions) {
				if (this.CanMakeAtrio(aFreePosition, OppositeColourName).Count != 0) {
					aList.Add(aFreePosition);
				}
			}
		}

		return aList;
	}

	/// <summary>
	/// Capture candidates in the movement phase: for each free position where the opponent could
	/// form a trio, the opponent pieces returned by VoisinsDeCouleur around it, filtered by how
	/// many positions CanMakeAtrio returns and by the mill rule below. A piece can be added once
	/// per free position it borders, so the result may hold duplicates.
	/// </summary>
	public List<GameObject> CaptureIfOppositeMoveWillTrio() {
		// Counted once before the scan and compared with nbTriosRouges in every mill check below.
		int nbOppositeCoins = this.ColouredPositions(OppositeColour).Count;
		List<GameObject> theResultingColouredPositions = new List<GameObject>();
		List<GameObject> potentialPositions = this.FreePositions();
		if (potentialPositions.Count != 0) {
			foreach (GameObject potentialPosition in potentialPositions) {
				if (this.CanMakeAtrio(potentialPosition, OppositeColourName).Count != 0) {
					List<GameObject> aList = GameManager.instance.VoisinsDeCouleur(potentialPosition, OppositeColour);

					List<GameObject> availableMillingPositions = this.CanMakeAtrio(potentialPosition, OppositeColourName);
					// With more than two positions from CanMakeAtrio, every neighbour qualifies;
					// otherwise the neighbour count decides: three or more qualify as a whole,
					// exactly two only those not in availableMillingPositions, and one or none add
					// nothing.
					if (availableMillingPositions.Count > 2) {
						for (int i = 0; i < aList.Count; i++) {
							GameObject aVoisin = aList.ToArray()[i];
							// A neighbour already in a mill is added only when the opponent's
							// piece count equals nbTriosRouges; a neighbour not in a mill is
							// always added.
							if (GameManager.instance.Mill(aVoisin)) {
								if (nbOppositeCoins == this.nbTriosRouges) {
									theResultingColouredPositions.Add(aVoisin);
								}
							} else {
								theResultingColouredPositions.Add(aVoisin);
							}
						}
					} else {
						if (aList.Count >= 3) {
							for (int i = 0; i < aList.Count; i++) {
								GameObject aVoisin = aList.ToArray()[i];
								if (GameManager.instance.Mill(aVoisin)) {
									if (nbOppositeCoins == this.nbTriosRouges) {
										theResultingColouredPositions.Add(aVoisin);
									}
								} else {
									theResultingColouredPositions.Add(aVoisin);
								}
							}
						}
						// Of exactly two neighbours, those that are also in
						// availableMillingPositions are left out.
						if (aList.Count == 2) {
							for (int i = 0; i < aList.Count; i++) {
								GameObject aVoisin = aList.ToArray()[i];
								if (!availableMillingPositions.Contains(aVoisin)) {
									if (GameManager.instance.Mill(aVoisin)) {
										if (nbOppositeCoins == this.nbTriosRouges) {
											theResultingColouredPositions.Add(aVoisin);
										}
									} else {
										theResultingColouredPositions.Add(aVoisin);
									}
								}
							}
						}
					}
				}
			}
		}
		return theResultingColouredPositions;
	}



	/// <summary>
	/// Placement-phase capture candidates: the positions returned by CanMakeAtrio for the opponent
	/// at each free position, with the same mill rule as above. Capture2 takes the first child of
	/// the chosen position as the piece to remove.
	/// </summary>
	public List<GameObject> CaptureIfOppositeWillTrio() {
		List<GameObject> aList = new List<GameObject>();
		List<GameObject> theFreePositions = this.FreePositions();
		if (theFreePositions.Count != 0) {
			foreach (GameObject aFreePosition in theFreePositions) {
				if (this.CanMakeAtrio(aFreePosition, OppositeColourName).Count != 0) {
					List<GameObject> P = this.CanMakeAtrio(aFreePosition, OppositeColourName);
					
					for (int i = 0; i < P.Count; i++) {
						if (GameManager.instance.Mill(P.ToArray()[i])) {
							// The opponent's piece count is recomputed here on every check rather
							// than counted once before the scan.
							if (this.nbTriosRouges == this.ColouredPositions(OppositeColour).Count) {
								aList.Add(P.ToArray()[i]);
							}
						} else {
							aList.Add(P.ToArray()[i]);
						}
					}
				}
			}
		}

		return aList;
	}

	/// <summary>
	/// For each of this player's positions, each VoisinsLibre entry whose getNextPosition is
	/// non-null contributes two entries: that entry and the next position. nextPlay2 picks any
	/// single element, so this list is not read as pairs.
	/// </summary>
	public List<GameObject> SecondPositions() {
		List<GameObject> myColouredPositions = this.ColouredPositions(MyColour);
		List<GameObject> newPositions = new List<GameObject>();

		if (myColouredPositions.Count != 0) {
			for (int i = 0; i < myColouredPositions.Count; i++) {
				GameObject aPosition = myColouredPositions.ToArray()[i];
				List<GameObject> theVoisins = GameManager.instance.VoisinsLibre(aPosition);
				if (theVoisins.Count != 0) {
					for (int j = 0; j < theVoisins.Count; j++) {
						GameObject aVoisin = theVoisins[j];
						if (this.getNextPosition(aPosition, aVoisin) != null) {
							newPositions.Add(aVoisin);
							newPositions.Add(this.getNextPosition(aPosition, aVoisin));
						}
					}
				}
			}
		}
		return newPositions;
	}

	/// <summary>
	/// Free corners with at least one VoisinsLibre entry for which getNextPosition is non-null. A
	/// corner is added once per such entry, so the random pick in nextPlay2 is weighted: a corner
	/// with two qualifying entries appears twice and is twice as likely as a corner with one.
	/// </summary>
	public List<GameObject> FirstCorners() {
		GameObject aPosition = null;
		List<GameObject> newPositions = new List<GameObject>();
		List<GameObject> theFreeCorners = this.freeCorners();
		if (theFreeCorners.Count != 0) {
			for (int i = 0; i < theFreeCorners.Count; i++) {
				aPosition = theFreeCorners.ToArray()[i];
				List<GameObject> theVoisins = GameManager.instance.VoisinsLibre(aPosition);
				if (theVoisins.Count != 0) {
					for (int j = 0; j < theVoisins.Count; j++) {
						GameObject aVoisin = theVoisins[j];
						if (this.getNextPosition(aPosition, aVoisin) != null) {
							newPositions.Add(aPosition);
						}
					}
				}
			}
		}

		return newPositions;
	}

	/// <summary>
	/// Falls back in three steps: weighted corners from FirstCorners, then the same weighted scan
	/// over all free positions, then every free position. The result is empty only when
	/// FreePositions is empty.
	/// </summary>
	public List<GameObject> FirstPositions() {
		List<GameObject> newPositions = this.FirstCorners();

		if (newPositions.Count == 0) {
			List<GameObject> theFreePositions = this.FreePositions();
			if (theFreePositions.Count != 0) {
				for (int i = 0; i < theFreePositions.Count; i++) {
					GameObject aPosition = theFreePositions.ToArray()[i];
					List<GameObject> theVoisins = GameManager.instance.VoisinsLibre(aPosition);
					if (theVoisins.Count != 0) {
						for (int j = 0; j < theVoisins.Count; j++) {
							GameObject aVoisin = theVoisins[j];
							if (this.getNextPosition(aPosition, aVoisin) != null) {
								newPositions.Add(aPosition);
							}
						}
					}
				}
			}

			// Reached only when neither corners nor other free positions have a qualifying entry.
			if (newPositions.Count == 0) {
				newPositions = this.FreePositions();
			}
		}
		return newPositions;
	}

	/// <summary>
	/// Every (piece, free position) pair in which one of this player's pieces, returned by
	/// VoisinsDeCouleur, can step onto a free position. The list is flat: even indices hold pieces,
	/// odd indices destinations.
	/// </summary>
	public List<GameObject> justASingleMove2() {
		
		List<GameObject> myPositions = null;
		List<GameObject> theFreePositions = null;
		GameObject aColor = null;
		GameObject aPosition = null;
		List<GameObject> theVoisins = new List<GameObject>();
		theFreePositions = this.FreePositions();

		if (theFreePositions!=null && theFreePositions.Count!=0)
		{
			for (int i = 0; i < theFreePositions.Count; i++)
			{
				aPosition = theFreePositions.ToArray()[i];
				myPositions = GameManager.instance.VoisinsDeCouleur(aPosition, this.MyColour);
				if (myPositions!=null&& myPositions.Count != 0)
				{
					for (int j = 0; j < myPositions.Count; j++)
					{
						aColor = myPositions.ToArray()[j];
						// The piece is taken as the first child of its position object, the form
						// move and ToMoveOnTheBoard2 expect for a departure.
						theVoisins.Add(aColor.transform.GetChild(0).gameObject);
						theVoisins.Add(aPosition);
						
					}
				}
			}
		}
		return theVoisins;
	}

	/// <summary>
	/// Moves of this player's pieces onto free positions where the opponent could form a trio, as
	/// flat (piece, destination) pairs in the same layout as justASingleMove2.
	/// </summary>
	public List<GameObject> MoveIfOppositeWillTrio() {
		

		List<GameObject> aList = new List<GameObject>();
		List<GameObject> theFreePositions = this.FreePositions();
		if (theFreePositions.Count != 0) {
			foreach (GameObject aFreePosition in theFreePositions) {
				if (this.CanMakeAtrio(aFreePosition, OppositeColourName).Count != 0) {
					List<GameObject> P = GameManager.instance.VoisinsDeCouleur(aFreePosition, this.MyColour);

					if (P!= null  && P.Count != 0) {
						for (int i = 0; i < P.Count; i++) {
							aList.Add(P.ToArray()[i].transform.GetChild(0).gameObject);
							aList.Add(aFreePosition);


						}
					}

				}
			}

		}
		return aList;
	}

	/// <summary>
	/// Returns a two-element [piece, destination] list or null. It tries WillMakeTrio2 first, then
	/// MoveIfOppositeWillTrio, WillBreakATrio and justASingleMove2, moving to the next source
	/// whenever a list is null or holds fewer than two entries.
	/// </summary>
	public List<GameObject> ToMoveOnTheBoard2() {
		List<GameObject> L = this.WillMakeTrio2();

		// Runs at most twice: a second pass happens only after no WillMakeTrio2 pair passes the
		// check below, and that pass goes straight to the fallback sources because L is null.
		while (true) {
			if (L == null || L.Count < 2) {
				
				L = this.MoveIfOppositeWillTrio();
				if (L == null || L.Count<2) {
					
					L=this.WillBreakATrio();
					if (L==null|| L.Count<2)
					{
						L= this.justASingleMove2();
						if (L==null || L.Count<2)
						{
							return null;
						}
						// A random index is turned into its pair: an even index takes itself and
						// the next entry, an odd one the previous entry and itself. With six
						// entries, index 3 gives entries 2 and 3, and index 4 gives entries 4 and
						// 5.
						int index=Random.Range(0, L.Count);
						if (index %2 == 0)
						{
							List<GameObject> theResult=new List<GameObject>();
							theResult.Add(L.ToArray()[index]);
							theResult.Add(L.ToArray()[index+1]);
							return theResult;
						}
						else
						{
							List<GameObject> theResult=new List<GameObject>();
							theResult.Add(L.ToArray()[index-1]);
							theResult.Add(L.ToArray()[index]);
							return theResult;
						}
						
					}
					// Set only when the move comes from WillBreakATrio; nextPlay2 reads it to call
					// traitementIfTrio before moving and then clears it.
					this.willBreak=true;
					int lindex=Random.Range(0, L.Count);
						if (lindex %2 == 0)
						{
							List<GameObject> theResult=new List<GameObject>();
							theResult.Add(L.ToArray()[lindex]);
							theResult.Add(L.ToArray()[lindex+1]);
							return theResult;
						}
						else
						{
							List<GameObject> theResult=new List<GameObject>();
							theResult.Add(L.ToArray()[lindex-1]);
							theResult.Add(L.ToArray()[lindex]);
							return theResult;
						}
					
				}
				int favIndex=Random.Range(0, L.Count);
					if (favIndex %2 == 0)
					{
						List<GameObject> theResult=new List<GameObject>();
						theResult.Add(L.ToArray()[favIndex]);
						theResult.Add(L.ToArray()[favIndex+1]);
						return theResult;
					}
					else
					{
						List<GameObject> theResult=new List<GameObject>();
						theResult.Add(L.ToArray()[favIndex-1]);
						theResult.Add(L.ToArray()[favIndex]);
						return theResult;
					}
				
			}

			UnityEngine.Debug.Log("on a trouve de trio "+L.Count);
			int index2 = 0;
			bool found = false;
			// Scans WillMakeTrio2 pairs in order and stops at the first acceptable one, so unlike
			// the fallbacks this choice is not random.
			for (; index2 < L.Count - 1; index2 += 2) {

				GameObject pieceDepart = L.ToArray()[index2];
				GameObject pieceArrive = L.ToArray()[index2 + 1];
				// A pair is accepted when the piece's Player1 component does not have iswastrio
				// set together with fewer than two nbdeplacement, or when the destination name
				// differs from postrio, or when getifisonlyfree returns 1 for the piece's current
				// position. A piece with iswastrio and nbdeplacement below 2 can therefore return
				// to postrio only through the last test.
				if ((!(pieceDepart.GetComponent<Player1>().iswastrio && (pieceDepart.GetComponent<Player1>().nbdeplacement < 2)))
					|| (pieceDepart.GetComponent<Player1>().iswastrio && (pieceArrive.name).ToString() != pieceDepart.GetComponent<Player1>().postrio)
						|| ((GameManager.instance.getifisonlyfree(pieceDepart.transform.parent.name.ToString(), "PieceForPlayer1")) == 1)) {

					// Once a piece has nbdeplacement of at least 2, its iswastrio and postrio are
					// cleared as the move is accepted, so later checks treat it as an ordinary
					// piece.
					if (pieceDepart.GetComponent<Player1>().iswastrio && (pieceDepart.GetComponent<Player1>().nbdeplacement >= 2)) {
						pieceDepart.GetComponent<Player1>().iswastrio = false;
						pieceDepart.GetComponent<Player1>().postrio = "";
					}
					UnityEngine.Debug.LogWarning("va former de trio!!" + pieceDepart.transform.parent.name + " To " + pieceArrive.name);
					UnityEngine.Debug.LogWarning("nbdeplacement :" + pieceDepart.GetComponent<Player1>().nbdeplacement);
					UnityEngine.Debug.LogWarning("iswastrio :" + pieceDepart.GetComponent<Player1>().iswastrio);
					UnityEngine.Debug.LogWarning("postrio :" + pieceDepart.GetComponent<Player1>().postrio);
					UnityEngine.Debug.LogWarning("nbdeplacement :" + pieceDepart.GetComponent<Player1>().nbdeplacement);
					found = true;
					break;
				}

			}
			// Clearing L sends the next pass into the fallback sources instead of calling
			// WillMakeTrio2 again.
			if (found == false) {
				UnityEngine.Debug.LogWarning("peut pas former de trio!!");
				L = null;
				continue;
			}
			UnityEngine.Debug.LogWarning("va former de trio!!" + L.ToArray()[index2].name + " To " + L.ToArray()[index2 + 1].name);

			List<GameObject> theResult1 = new List<GameObject>();
			theResult1.Add(L.ToArray()[index2]);
			theResult1.Add(L.ToArray()[index2 + 1]);

			return theResult1;
		}
	}

	/// <summary>
	/// Capture step after a trio: picks an opponent position at random from
	/// CaptureIfOppositeWillTrio during placement or CaptureIfOppositeMoveWillTrio afterwards,
	/// falling back to getElementToCapture when the list is empty.
	/// </summary>
	public void Capture2() {
		GameObject aPosition;


		// Fetched before choosing the target; the capture happens only if both this and the target
		// are non-null.
		GameObject aCoin = this.TokeepPosition();
		List<GameObject> myPositions = new List<GameObject>();
		if (MyBackCoins.Count > 0) {
			myPositions = CaptureIfOppositeWillTrio();
		} else {
			myPositions = CaptureIfOppositeMoveWillTrio();
		}

		if (myPositions.Count != 0) {
			aPosition = myPositions.ToArray()[Random.Range(0, myPositions.Count)];
		} else {
			aPosition = this.getElementToCapture();
		}

		if (aPosition != null && aCoin != null) {
			// The captured piece is the first child of the chosen position and is moved to aCoin
			// rather than destroyed here.
			this.move(aPosition.transform.GetChild(0).gameObject, aCoin);

		}
		
		List<GameObject> theOppositeColouredPositions = this.ColouredPositions(OppositeColour);
		
		if (theOppositeColouredPositions.Count == 0) {
			Debug.Log("GAME OVER! Red player has no more coin on the board");
		}
		// Both capture flags are cleared whether or not a piece was actually taken.
		tourCapture = false;
		GameManager.instance.Player1MustCapture = false;

	}
	/// <summary>
	/// Plays one full turn. During placement it takes the last entry of MyBackCoins and tries, in
	/// order, forming its own trio (then capturing), blocking an opponent trio, SecondPositions and
	/// FirstPositions. Afterwards it asks ToMoveOnTheBoard2 for a move and captures when the
	/// arrival forms a mill. checkIfGameOver runs at the end of every call.
	/// </summary>
	public void nextPlay2() {
		GameObject pieceDepart = null;
		GameObject pieceArrive;
		List<GameObject> mesCoinsDepart = new List<GameObject>();
		if (this.MyBackCoins.Count > 0) {
			// The last entry is always the one placed; it is removed from MyBackCoins after the
			// branches below.
			pieceDepart = this.MyBackCoins.ToArray()[this.MyBackCoins.Count - 1];
			mesCoinsDepart = this.MyPlayIfTrio();
			if (mesCoinsDepart.Count != 0) {
				pieceArrive = mesCoinsDepart.ToArray()[Random.Range(0, mesCoinsDepart.Count)];
				this.move(pieceDepart, pieceArrive);
				// The capture is made straight after a placement from MyPlayIfTrio, without asking
				// Mill, and capturing is set to 1 only for the duration of Capture2.
				tourCapture = true;
				GameManager.instance.capturing=1;
				this.Capture2();
				GameManager.instance.capturing=0;
			} else {
				mesCoinsDepart = this.PlayIfOppositeWillTrio();
				if (mesCoinsDepart.Count != 0) {
					pieceArrive = mesCoinsDepart.ToArray()[Random.Range(0, mesCoinsDepart.Count)];
					this.move(pieceDepart, pieceArrive);

				} else {
					mesCoinsDepart = this.SecondPositions();
					if (mesCoinsDepart.Count != 0) {
						pieceArrive = mesCoinsDepart.ToArray()[Random.Range(0, mesCoinsDepart.Count)];
						this.move(pieceDepart, pieceArrive);

					} else {
						mesCoinsDepart = this.FirstPositions();
						if (mesCoinsDepart.Count != 0) {
							pieceArrive = mesCoinsDepart.ToArray()[Random.Range(0, mesCoinsDepart.Count)];
							this.move(pieceDepart, pieceArrive);
						} else {
							Debug.Log("Game over! No more play possible");
						}

					}

				}

			}

			// Runs after every placement branch, including the one that only logs that no play is
			// possible.
			this.MyBackCoins.Remove(pieceDepart);

		} else {
			List<GameObject> coinsDepArr = this.ToMoveOnTheBoard2();

			if (coinsDepArr != null && coinsDepArr.Count == 2) {
				pieceDepart = coinsDepArr.ToArray()[0];
				pieceArrive = coinsDepArr.ToArray()[1];
				
				// traitementIfTrio runs before the move while the piece is still on its old
				// position, and willBreak is cleared so the next turn starts without it.
				if (willBreak)
				{
					this.traitementIfTrio();
					willBreak=false;
				}
				this.move(pieceDepart, pieceArrive);
				// Called after every board move, not only after moves that form a trio.
				GameManager.instance.setdeplacement1("PieceForPlayer1");
				// Mill is asked about the destination after move, so it sees the board with the
				// piece already there.
				if (GameManager.instance.Mill(pieceArrive)) {
					tourCapture = true;
					GameManager.instance.capturing=1;
					this.Capture2();
					GameManager.instance.capturing=0;
				}
			} else {
				Debug.Log("GAME OVER! No more possible move!");
			}
		}
		GameManager.instance.checkIfGameOver();
	}

	/// <summary>
	/// Narrows WillMakeTrio2 pairs to those whose destination has the fewest opponent-coloured
	/// VoisinsDeCouleur entries. With destination counts 2, 0, 1 the minimum is 0 and only the
	/// second pair is kept; lists of one pair or fewer are returned unchanged.
	/// </summary>
	public List<GameObject> WillMakeTrio3() {
		List<GameObject> coinsDepArr = this.WillMakeTrio2();
		if (coinsDepArr.Count >2)
		{
			List<GameObject> result = new List<GameObject>();
			int N = coinsDepArr.Count;
			// Starting at 4 means that if every destination has four or more such entries, only
			// those with exactly four survive.
			int min = 4;	//le pire
			for (int i = 1; i < N; i = i+2)
			{
				if (GameManager.instance.VoisinsDeCouleur(coinsDepArr.ToArray()[i],OppositeColour).Count < min)
				{
					min = GameManager.instance.VoisinsDeCouleur(coinsDepArr.ToArray()[i],OppositeColour).Count;
				}
				
			}
			// Odd indices are destinations, so each kept pair is rebuilt from entries i-1 and i,
			// keeping the pair layout.
			for (int i = 1; i < N; i = i+2)
			{
				if (GameManager.instance.VoisinsDeCouleur(coinsDepArr.ToArray()[i],OppositeColour).Count == min)
				{
					
					result.Add(coinsDepArr.ToArray()[i-1]);
					result.Add(coinsDepArr.ToArray()[i]);
				}
			}
			coinsDepArr = result;
		}
		return coinsDepArr;

	}

	///<summary>
	///le paramatre couleur c'est ma couleur derfaut
	///</summary>
	public List <GameObject> getElementsToCapture(string couleur="vert")
	{
		// Collects the opponent pieces that touch the most couleur-coloured entries from
		// VoisinsDeCouleur, skipping pieces in a mill unless nbTriosRouges equals the count of the
		// colour opposite to couleur.
		List <GameObject> theResult=null;
		// supVois ends as the largest neighbour count over all opponent positions, including those
		// later rejected by the mill rule, so if only mill pieces reach it the result can be
		// empty.
		int supVois=0;
		List <GameObject> theMaxElts=new List<GameObject>();
		theResult=ColouredPositions(OppositeColour);
		if (theResult.Count>0)
		{
			foreach (GameObject O in theResult )
			{
				if (GameManager.instance.VoisinsDeCouleur(O,couleur).Count> supVois)
				{
					supVois=GameManager.instance.VoisinsDeCouleur(O, couleur).Count;
				}
			}
		}
		// Drains theResult in random order; every branch removes the drawn element, so the loop
		// ends after one pass and the randomness only affects the order of theMaxElts.
		while (theResult.Count!=0 )
		{
			GameObject O=theResult.ToArray()[UnityEngine.Random.Range(0, theResult.Count)];
			if (GameManager.instance.Mill(O) && this.nbTriosRouges != ColouredPositions(getOppositeColour(couleur)).Count)
			{
				theResult.Remove(O);
			}
			else
			{
				if (GameManager.instance.VoisinsDeCouleur(O,couleur).Count== supVois)
				{
					theMaxElts.Add(O);
					theResult.Remove(O);
				}
				else
				{
					theResult.Remove(O);
				}
			}
		}

		
		// Keeps only the elements that occur most often, once each, in first-seen order. For [A,
		// B, A, C] the counts are 2, 1, 2, 1, the maximum is 2, and the result is [A].
		if (theMaxElts.Count >1)
		{	//ici on choisissait les ones trop souvent
			
			List<GameObject> final=new List<GameObject>();
			int N=theMaxElts.Count;
			int[] temp=new int [N];
			
			for (int i = 0; i < N; i++)
			{
				temp[i]=1;
				for (int j = 0; j < N; j++)
				{
					
					if ((j!=i) && (theMaxElts.ToArray()[j]==theMaxElts.ToArray()[i]))
					{
						temp[i]++;
					}
					
				}
			}


			int max=0;
			for (int i = 0; i < N; i++)
			{
				
				if (temp[i] >max)
				{
					max=temp[i];
				}
			}
			//prendre les nmax and add them to final sans doublons
			for (int i = 0; i < theMaxElts.Count; i++)
			{
				if (temp[i]==max && !final.Contains(theMaxElts.ToArray()[i]))
				{
					final.Add(theMaxElts.ToArray()[i]);
				}
			}
			theMaxElts=final;
		}
		return theMaxElts;
	}
	/// <summary>
	/// Case-insensitive: "vert" or "VERT" gives "ROUGE", and any other string gives "VERT".
	/// </summary>
	public string getOppositeColour(string couleur) {
		if (couleur.ToUpper()=="VERT")
		{
			return "ROUGE";
		}
		return "VERT";
	}
	/// <summary>
	/// Same capture sequence as Capture2, but the candidate lists come from the variants that keep
	/// only the most frequent entries, and getElementsToCapture("vert") is tried before
	/// getElementToCapture.
	/// </summary>
	public void Capture3() {
		GameObject aPosition;


		GameObject aCoin = this.TokeepPosition();
		List<GameObject> myPositions = new List<GameObject>();
		if (MyBackCoins.Count > 0) {
			myPositions = CaptureIfOppositeWillTrio2();
		} else {
			myPositions = CaptureIfOppositeMoveWillTrio2();
		}

		if (myPositions.Count != 0) {
			if (myPositions.Count > 1) {
				aPosition = myPositions.ToArray()[Random.Range(0, myPositions.Count)];
			}
			else
			{
				aPosition=myPositions.ToArray()[0];
			}
		} else {
			// Reached only when the trio-based candidate lists are empty; a single candidate is
			// taken directly, and more than one is picked at random.
			myPositions=getElementsToCapture( "vert");
			if (myPositions.Count >0)
			{
				if (myPositions.Count>1)
				{
					aPosition=myPositions.ToArray()[Random.Range(0, myPositions.Count)];
				}
				else
				{
					aPosition=myPositions.ToArray()[0];
				}
				
			}
			else
			{
				aPosition = this.getElementToCapture();
			}
		}

		if (aPosition != null && aCoin != null) {
			this.move(aPosition.transform.GetChild(0).gameObject, aCoin);

		}
		
		List<GameObject> theOppositeColouredPositions = this.ColouredPositions(OppositeColour);
		
		if (theOppositeColouredPositions.Count == 0) {
			Debug.Log("GAME OVER! Red player has no more coin on the board");
		}
		tourCapture = false;
		GameManager.instance.Player1MustCapture = false;
	}




	/// <summary>
	/// Same three-step fallback as FirstPositions; the final check on an empty list sits outside
	/// the first test, which gives the same result because a non-empty FirstCorners list skips
	/// both.
	/// </summary>
	public List<GameObject> FirstPositions2() {
		
		List<GameObject> newPositions = this.FirstCorners();

		if (newPositions.Count == 0) {
			List<GameObject> theFreePositions = this.FreePositions();
			if (theFreePositions.Count != 0) {
				for (int i = 0; i < theFreePositions.Count; i++) {
					GameObject aPosition = theFreePositions.ToArray()[i];
					List<GameObject> theVoisins = GameManager.instance.VoisinsLibre(aPosition);
					if (theVoisins.Count != 0) {
						for (int j = 0; j < theVoisins.Count; j++) {
							GameObject aVoisin = theVoisins[j];
							if (this.getNextPosition(aPosition, aVoisin) != null) {
								newPositions.Add(aPosition);
							}
						}
					}
				}
			}

			
		}
		// Returns every free position when no corner or other free position has a qualifying
		// VoisinsLibre entry.
		if (newPositions.Count==0)
			{
				newPositions = this.FreePositions();
			}
		return newPositions;
	}


	/// <summary>
	/// Builds the same candidates as CaptureIfOppositeWillTrio, but counts the opponent's pieces
	/// once before the scan, then keeps only the positions returned for the most free positions. A
	/// position that CanMakeAtrio returns for three free positions outranks one returned for only
	/// one.
	/// </summary>
	public List<GameObject> CaptureIfOppositeWillTrio2() {
		int nbOppositeCoins = this.ColouredPositions(OppositeColour).Count;
		List<GameObject> aList = new List<GameObject>();
		List<GameObject> theFreePositions = this.FreePositions();
		if (theFreePositions.Count != 0) {
			foreach (GameObject aFreePosition in theFreePositions) {
				if (this.CanMakeAtrio(aFreePosition, OppositeColourName).Count != 0) {
					List<GameObject> P = this.CanMakeAtrio(aFreePosition, OppositeColourName);
					
					for (int i = 0; i < P.Count; i++) {
						if (GameManager.instance.Mill(P.ToArray()[i])) {
							if (nbOppositeCoins == this.nbTriosRouges) {
								aList.Add(P.ToArray()[i]);
							}
						} else {
							aList.Add(P.ToArray()[i]);
						}
					}
				}
			}
		}
		//cas ou on a plus d'elts
		if (aList.Count >1)
		{
			
			// temp[i] counts how often entry i occurs in the list; entries with the maximum count
			// are copied once each, in first-seen order.
			List<GameObject> final=new List<GameObject>();
			int N=aList.Count;
			int[] temp=new int [N];
			
			for (int i = 0; i < N; i++)
			{
				temp[i]=1;
				for (int j = 0; j < N; j++)
				{
					
					if ((j!=i) && (aList.ToArray()[j]==aList.ToArray()[i]))
					{
						temp[i]++;
					}
					
				}
			}


			int max=0;
			for (int i = 0; i < N; i++)
			{
				
				if (temp[i] >max)
				{
					max=temp[i];
				}
			}
			//prendre les nmax and add them to final sans doublons
			for (int i = 0; i < aList.Count; i++)
			{
				if (temp[i]==max && !final.Contains(aList.ToArray()[i]))
				{
					final.Add(aList.ToArray()[i]);
				}
			}
			aList=final;
		}
		
		return aList;
	}


	/// <summary>
	/// CaptureIfOppositeMoveWillTrio followed by the most-frequent filter, so opponent pieces that
	/// border several threatening free positions are preferred over those bordering only one.
	/// </summary>
	public List<GameObject> CaptureIfOppositeMoveWillTrio2() {
		int nbOppositeCoins = this.ColouredPositions(OppositeColour).Count;
		List<GameObject> theResultingColouredPositions = new List<GameObject>();
		List<GameObject> potentialPositions = this.FreePositions();
		if (potentialPositions.Count != 0) {
			foreach (GameObject potentialPosition in potentialPositions) {
				if (this.CanMakeAtrio(potentialPosition, OppositeColourName).Count != 0) {
					List<GameObject> aList = GameManager.instance.VoisinsDeCouleur(potentialPosition, OppositeColour);

					List<GameObject> availableMillingPositions = this.CanMakeAtrio(potentialPosition, OppositeColourName);
					if (availableMillingPositions.Count > 2) {
						for (int i = 0; i < aList.Count; i++) {
							GameObject aVoisin = aList.ToArray()[i];
							if (GameManager.instance.Mill(aVoisin)) {
								if (nbOppositeCoins == this.nbTriosRouges) {
									theResultingColouredPositions.Add(aVoisin);
								}
							} else {
								theResultingColouredPositions.Add(aVoisin);
							}
						}
					} else {
						if (aList.Count >= 3) {
							for (int i = 0; i < aList.Count; i++) {
								GameObject aVoisin = aList.ToArray()[i];
								if (GameManager.instance.Mill(aVoisin)) {
									if (nbOppositeCoins == this.nbTriosRouges) {
										theResultingColouredPositions.Add(aVoisin);
									}
								} else {
									theResultingColouredPositions.Add(aVoisin);
								}
							}
						}
						if (aList.Count == 2) {
							for (int i = 0; i < aList.Count; i++) {
								GameObject aVoisin = aList.ToArray()[i];
								if (!availableMillingPositions.Contains(aVoisin)) {
									if (GameManager.instance.Mill(aVoisin)) {
										if (nbOppositeCoins == this.nbTriosRouges) {
											theResultingColouredPositions.Add(aVoisin);
										}
									} else {
										theResultingColouredPositions.Add(aVoisin);
									}
								}
							}
						}
					}
				}
			}
			//cas ou on a plus d'elts
			if (theResultingColouredPositions.Count >1)
			{
				
				// The filter is inside the non-empty branch, so an empty scan returns the empty
				// list unchanged.
				List<GameObject> final=new List<GameObject>();
				int N=theResultingColouredPositions.Count;
				int[] temp=new int [N];
				
				for (int i = 0; i < N; i++)
				{
					temp[i]=1;
					for (int j = 0; j < N; j++)
					{
						
						if ((j!=i) && (theResultingColouredPositions.ToArray()[j]==theResultingColouredPositions.ToArray()[i]))
						{
							temp[i]++;
						}
						
					}
				}


				int max=0;
				for (int i = 0; i < N; i++)
				{
					
					if (temp[i] >max)
					{
						max=temp[i];
					}
				}
				//prendre les nmax and add them to final sans doublons
				for (int i = 0; i < theResultingColouredPositions.Count; i++)
				{
					if (temp[i]==max && !final.Contains(theResultingColouredPositions.ToArray()[i]))
					{
						final.Add(theResultingColouredPositions.ToArray()[i]);
					}
				}
				theResultingColouredPositions=final;
			}

		}
		return theResultingColouredPositions;
	}

	
	/// <summary>
	/// Same candidates as MyPlayIfTrio, reduced to the most frequent entries; because each free
	/// position is tested once, the result depends on whether FreePositions itself repeats entries.
	/// </summary>
	public List<GameObject> MyPlayIfTrio2() {
		List<GameObject> aList = new List<GameObject>();
		List<GameObject> theFreePositions = this.FreePositions();

		if (theFreePositions.Count != 0) {
			foreach (GameObject aFreePosition in theFreePositions) {
				if (this.CanMakeAtrio(aFreePosition, MyColourName).Count != 0) {
					aList.Add(aFreePosition);
				}
			}
			// With one candidate or none the list is returned unchanged.
			if (aList.Count >1)
			{
				
				List<GameObject> final=new List<GameObject>();
				int N=aList.Count;
				int[] temp=new int [N];
				
				for (int i = 0; i < N; i++)
				{
					temp[i]=1;
					for (int j = 0; j < N; j++)
					{
						
						if ((j!=i) && (aList.ToArray()[j]==aList.ToArray()[i]))
						{
							temp[i]++;
						}
						
					}
				}


				int max=0;
				for (int i = 0; i < N; i++)
				{
					
					if (temp[i] >max)
					{
						max=temp[i];
					}
				}
				//prendre les nmax and add them to final sans doublons
				for (int i = 0; i < aList.Count; i++)
				{
					if (temp[i]==max && !final.Contains(aList.ToArray()[i]))
					{
						final.Add(aList.ToArray()[i]);
					}
				}
				aList=final;
			}
		}

		return aList;
	}

	/// <summary>
	/// SecondPositions reduced to its most frequent entries, favouring positions reached from
	/// several of this player's pieces: if X is a VoisinsLibre entry for two of them it counts 2
	/// and beats positions seen once.
	/// </summary>
	public List<GameObject> SecondPositions2() {
		List<GameObject> myColouredPositions = this.ColouredPositions(MyColour);
		List<GameObject> newPositions = new List<GameObject>();

		if (myColouredPositions.Count != 0) {
			for (int i = 0; i < myColouredPositions.Count; i++) {
				GameObject aPosition = myColouredPositions.ToArray()[i];
				List<GameObject> theVoisins = GameManager.instance.VoisinsLibre(aPosition);
				if (theVoisins.Count != 0) {
					for (int j = 0; j < theVoisins.Count; j++) {
						GameObject aVoisin = theVoisins[j];
						if (this.getNextPosition(aPosition, aVoisin) != null) {
							newPositions.Add(aVoisin);
							newPositions.Add(this.getNextPosition(aPosition, aVoisin));
						}
					}
				}
			}

		}
		// Counts occurrences over the whole flat list, so a position counts whether it was added
		// as a neighbour or as a getNextPosition result.
		if (newPositions.Count >1)
			{
				
				List<GameObject> final=new List<GameObject>();
				int N=newPositions.Count;
				int[] temp=new int [N];
				
				for (int i = 0; i < N; i++)
				{
					temp[i]=1;
					for (int j = 0; j < N; j++)
					{
						
						if ((j!=i) && (newPositions.ToArray()[j]==newPositions.ToArray()[i]))
						{
							temp[i]++;
						}
						
					}
				}


				int max=0;
				for (int i = 0; i < N; i++)
				{
					
					if (temp[i] >max)
					{
						max=temp[i];
					}
				}
				//prendre les nmax and add them to final sans doublons
				for (int i = 0; i < newPositions.Count; i++)
				{
					if (temp[i]==max && !final.Contains(newPositions.ToArray()[i]))
					{
						final.Add(newPositions.ToArray()[i]);
					}
				}
				newPositions=final;
			}
		return newPositions;
	}
}
