/*
 * Plays the machine player's turn at levels 3 and 4. nextPlay3 and nextPlay4 place the last coin
 * of MyBackCoins while that list is not empty, and otherwise move a coin already on the board. A
 * placement tries candidate sources in a fixed priority and uses the first one that returns a
 * non-empty list: mill-completing spots first, then spots that block the opponent, then
 * SecondPositions2, then FirstPositions2. nextPlay4 narrows each list with the Treat/Trat helpers,
 * where nextPlay3 mostly picks at random. A board move takes a [coin, destination] pair from
 * ToMoveOnTheBoard3. A move that makes a mill sets tourCapture and brackets the capture call with
 * GameManager.instance.capturing = 1 and 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using Random = UnityEngine.Random;


public partial class MachinePlayer:MonoBehaviour
{

    /// <summary>
    /// Returns a two-element list [coin, destination], or null when no source gives a pair. Sources
    /// are tried in the order WillMakeTrio3, MoveIfOppositeWillTrio, WillBreakATrio,
    /// justASingleMove2. Each returns a flat list in which an even index holds a coin and the next
    /// odd index holds its target.
    /// </summary>
    public List<GameObject> ToMoveOnTheBoard3()
    {

		List<GameObject> Mills = WillMakeTrio3 ();

		// Runs at most twice: a rejected mill list is set to null and continue re-enters the
		// fallback chain, and every path of that chain returns.
		while (true) {
			if (Mills == null || Mills.Count<2) {
				Mills=MoveIfOppositeWillTrio();
				if (Mills == null || Mills.Count<2) {
					Mills=WillBreakATrio();
					if (Mills == null || Mills.Count<2) {
						Mills=justASingleMove2 ();
						if (Mills == null || Mills.Count<2) {
							return null;
						} else {
							if (Mills.Count > 2) {
								// A random index is snapped to its pair: an even index takes
								// [index, index+1] and an odd one takes [index-1, index]. Example:
								// Count 6 with index 3 gives elements 2 and 3.
								int index = Random.Range (0, Mills.Count);
								if (index % 2 == 0) {
									List<GameObject> positions = new List<GameObject> ();
									positions.Add (Mills.ToArray () [index]);
									positions.Add (Mills.ToArray () [index + 1]);
									return positions;
								} else {
									List<GameObject> positions = new List<GameObject> ();
									positions.Add (Mills.ToArray () [index - 1]);
									positions.Add (Mills.ToArray () [index]);
									return positions;
								}
							} else {
								List<GameObject> positions = new List<GameObject> ();
								positions.Add (Mills.ToArray () [0]);
								positions.Add (Mills.ToArray () [1]);
								return positions;
							}
						}
					} else {
						// Marks that the pair came from WillBreakATrio; both turn methods then
						// call traitementIfTrio before moving and reset the flag.
						willBreak = true;
						if (Mills.Count > 2) {
							int index = Random.Range (0, Mills.Count);
							if (index % 2 == 0) {
								List<GameObject> positions = new List<GameObject> ();
								positions.Add (Mills.ToArray () [index]);
								positions.Add (Mills.ToArray () [index + 1]);
								return positions;
							} else {
								List<GameObject> positions = new List<GameObject> ();
								positions.Add (Mills.ToArray () [index - 1]);
								positions.Add (Mills.ToArray () [index]);
								return positions;
							}
						} else {
							List<GameObject> positions = new List<GameObject> ();
							positions.Add (Mills.ToArray () [0]);
							positions.Add (Mills.ToArray () [1]);
							return positions;
						}
					}
				} else {
					if (Mills.Count > 2) {
						int index = Random.Range (0, Mills.Count);
						if (index % 2 == 0) {
							List<GameObject> positions = new List<GameObject> ();
							positions.Add (Mills.ToArray () [index]);
							positions.Add (Mills.ToArray () [index + 1]);
							return positions;
						} else {
							List<GameObject> positions = new List<GameObject> ();
							positions.Add (Mills.ToArray () [index - 1]);
							positions.Add (Mills.ToArray () [index]);
							return positions;
						}
					} else {
						List<GameObject> positions = new List<GameObject> ();
						positions.Add (Mills.ToArray () [0]);
						positions.Add (Mills.ToArray () [1]);
						return positions;
					}
				}
			} else {
				Debug.Log ("on a trouve de trio " + Mills.Count);
				int i = 0;
				bool encore = false;
				// Scans the pairs in order and stops at the first acceptable one; i keeps its
				// value after break, so the code below indexes that same pair.
				for (; i < Mills.Count-1; i += 2) {
					GameObject coin = Mills.ToArray () [i];
					GameObject position = Mills.ToArray () [i + 1];
					// && binds tighter than ||, so a pair is rejected only when the coin has
					// iswastrio set, nbdeplacement below 2, a destination named exactly postrio,
					// and getifisonlyfree for its current position is not 1.
					if (coin.GetComponent<Player1> ().iswastrio == false || coin.GetComponent<Player1> ().nbdeplacement >= 2 || 
						(coin.GetComponent<Player1> ().iswastrio &&position.name.ToString ()!= coin.GetComponent<Player1> ().postrio || GameManager.instance.getifisonlyfree (coin.transform.parent.name.ToString (), "PieceForPlayer1") == 1)) {
						// After a flagged coin has moved twice, its flag and postrio are cleared
						// so later turns no longer restrict it.
						if (coin.GetComponent<Player1> ().iswastrio == true && coin.GetComponent<Player1> ().nbdeplacement >= 2) {
							coin.GetComponent<Player1> ().iswastrio = false;
							coin.GetComponent<Player1> ().postrio = string.Empty;
						}
						Debug.LogWarning ("va former de trio!!" + coin.transform.parent.name + " To " + position.name);
						Debug.LogWarning ("nbdeplacement :" + coin.GetComponent<Player1> ().nbdeplacement);
						Debug.LogWarning ("iswastrio :" + coin.GetComponent<Player1> ().iswastrio);
						Debug.LogWarning ("postrio :" + coin.GetComponent<Player1> ().postrio);
						Debug.LogWarning ("nbdeplacement :" + coin.GetComponent<Player1> ().nbdeplacement);
						Debug.LogWarning ("getifisonlyfree :" + GameManager.instance.getifisonlyfree (coin.transform.parent.name.ToString (), "PieceForPlayer1"));
						encore = true;
						break;
					} else {
						Debug.LogWarning ("peut pas former de trio!!" + coin.transform.parent.name + " To " + position.name);
						Debug.LogWarning ("iswastrio :" + coin.GetComponent<Player1> ().iswastrio);
						Debug.LogWarning ("postrio :" + coin.GetComponent<Player1> ().postrio);
						Debug.LogWarning ("nbdeplacement :" + coin.GetComponent<Player1> ().nbdeplacement);
					}
				}
				// No pair passed the test: the mill candidates are dropped and the fallback
				// sources are tried instead.
				if (encore == false) {
					Debug.LogWarning ("peut pas former de trio!!");
					Mills = null;
					continue;
				} else {
					Debug.LogWarning ("va former de trio!!" + Mills.ToArray () [i].transform.parent.name + " To " + Mills.ToArray () [i + 1].name);
					List<GameObject> positions = new List<GameObject> ();
					positions.Add (Mills.ToArray () [i]);
					positions.Add (Mills.ToArray () [i + 1]);
					return positions;
				}
			}
		}
    }

    /// <summary>
    /// Level 3 turn: place while MyBackCoins has coins, otherwise move on the board;
    /// checkIfGameOver runs at the end in both cases.
    /// </summary>
    public void nextPlay3()
    {
        GameObject toMove = null;
        GameObject ToPosition = null;
        List<GameObject> Mills = new List<GameObject>();

        if (MyBackCoins.Count > 0)
        {
            // Takes the last coin; it is removed from MyBackCoins after the placement branch
            // whether or not a target was found.
            toMove = MyBackCoins.ToArray()[MyBackCoins.Count - 1];


			// Positions where this placement completes a machine mill, so this branch goes
			// straight to a capture.
			Mills = MyPlayIfTrio2 ();
			if(Mills.Count!=0)
			{
				if(Mills.Count>1)
				{
					ToPosition=Mills.ToArray()[Random.Range(0,Mills.Count)];
				}
				else
				{
					ToPosition=Mills.ToArray()[0];
				}
				move(toMove, ToPosition);
				tourCapture=true;
				GameManager.instance.capturing = 1;
				Capture3(); //We check if MachinePlayer can get any capture.
				GameManager.instance.capturing = 0;
			}
			else
			{
				Mills = PlayIfOppositeWillTrio();
				if(Mills.Count!=0)
				{
					if(Mills.Count>1)
					{
						// Keeps the first blocking position with the highest VoisinsDeCouleur
						// count for OppositeColour; because the comparison is strict, ties go to
						// the earlier element.
						int max=0;
						foreach(GameObject g in Mills)
						{
							if(GameManager.instance.VoisinsDeCouleur(g,OppositeColour).Count>max)
							{
								max=GameManager.instance.VoisinsDeCouleur(g,OppositeColour).Count;
								ToPosition=g;
							}
						}
					}
					else
					{
						
						ToPosition=Mills.ToArray()[0];
						
					}
					move(toMove, ToPosition);
				}
				else
				{
					Mills = SecondPositions2();
					if (Mills.Count != 0)
					{
						if(Mills.Count>1)
						{
							ToPosition=Mills.ToArray()[Random.Range(0,Mills.Count)];
						}
						else
						{
							ToPosition=Mills.ToArray()[0];
						}
						move(toMove, ToPosition);

					}
					else
					{
						Mills = FirstPositions2();
						if (Mills.Count != 0)
						{
							if(Mills.Count>1)
							{
								ToPosition=Mills.ToArray()[Random.Range(0,Mills.Count)];
							}
							else
							{
								ToPosition=Mills.ToArray()[0];
							}
							move(toMove, ToPosition);
							
						}
						else
						{
							Debug.Log("Game over! No more play possible");
						}

					}




				}
			}


            MyBackCoins.Remove(toMove);
        }
        else
        {

			// The pair comes from ToMoveOnTheBoard3, which may also set willBreak.
			List<GameObject> positions = ToMoveOnTheBoard3 ();
			if (positions != null && positions.Count == 2) 
			{
				toMove = positions.ToArray () [0];
				ToPosition = positions.ToArray () [1];
			// traitementIfTrio runs before the move, while the coin is still at its origin, and
			// the flag is reset so it does not carry into the next turn.
			if (willBreak) 
				{
					traitementIfTrio();
					willBreak=false;
				}
				move(toMove, ToPosition);
				GameManager.instance.setdeplacement1("PieceForPlayer1");
				// Unlike a placement, a board move leads to a capture only if GameManager.Mill
				// confirms a mill at ToPosition.
				if (GameManager.instance.Mill(ToPosition))
				{
					tourCapture=true;
					GameManager.instance.capturing = 1;
					Capture3(); //We check if MachinePlayer can get any capture.
					GameManager.instance.capturing = 0;
				}
			}
			else
			{
				Debug.Log("GAME OVER! No more possible move!");
			}




        }

		GameManager.instance.checkIfGameOver ();
    }

    /// <summary>
    /// Returns free positions where CanMakeAtrio finds a possible mill for OppositeColourName, so a
    /// coin placed there blocks it. With more than one hit, only the entries that occur most often
    /// are kept, each once.
    /// </summary>
    public List<GameObject> PlayIfOppositeWillTrio2()
    {
        List<GameObject> Mills = new List<GameObject>();
        List<GameObject> FreePos = FreePositions();
        if (FreePos.Count != 0)
        {
            

            foreach (GameObject g in FreePos)
            {
                
                if (CanMakeAtrio(g, OppositeColourName).Count != 0)
                {
                    
                    Mills.Add(g);
                }
            }

			if(Mills.Count>1){
				List<GameObject> Final = new List<GameObject> ();
				
				int c = Mills.Count;
				// tab[x] counts how often Mills[x] appears, itself included. Example: Mills = [A,
				// B, A] gives tab = [2, 1, 2], maxoccurence 2 and Final = [A]; if all entries are
				// distinct, every count is 1 and Final keeps all of them.
				int[] tab = new int[c];
				
				for (int x = 0; x < c; x++) {
					tab [x] = 1;
					for (int y = 0; y < c; y++) {
						if (y != x && Mills.ToArray () [y] == Mills.ToArray () [x]) {
							tab [x]++;
						}
					}
				}

				int maxoccurence = 0;
				for (int h = 0; h < c; h++) {
					if (tab [h] > maxoccurence) {
						maxoccurence = tab [h];
					}
				}
				for (int k = 0; k < Mills.Count; k++) {
					// The Contains check keeps each position once even though every copy of it has
					// the same count.
					if (tab [k] == maxoccurence && !Final.Contains(Mills.ToArray () [k])) {
						Final.Add (Mills.ToArray () [k]);
					}
				}

				Mills = Final;
			}

        }
        return Mills;
    }

	/// <summary>
	/// Reduces the mill-completing placements to one. It keeps the positions with the most
	/// OppositeColour neighbours per VoisinsDeCouleur and, among ties, takes the first with the
	/// most MyColour neighbours. nextPlay4 passes only non-empty lists.
	/// </summary>
	public GameObject TreatAfterMyPlayIfTrio(List<GameObject> positions)
	{
		GameObject theMove = null;
		// Starting at 0 means that when no position has an opponent neighbour, every position
		// matches 0 and stays a candidate.
		int maxOccurence = 0;
		if (positions.Count == 1) {
			theMove = positions.ToArray () [0];
		} else {

			List<GameObject> isolatedMaxMill = new List<GameObject> ();
			foreach (GameObject g in positions) {
				if (GameManager.instance.VoisinsDeCouleur (g, OppositeColour).Count > maxOccurence) {
					maxOccurence = GameManager.instance.VoisinsDeCouleur (g, OppositeColour).Count;
					
				}	
			}
			
			foreach (GameObject g in positions) {
				if (GameManager.instance.VoisinsDeCouleur (g, OppositeColour).Count == maxOccurence) {
					isolatedMaxMill.Add (g);
				}	
			}


			if(isolatedMaxMill.Count>1)
			{

				// Starting at -1 ensures a tied position is chosen even when none has an
				// own-colour neighbour.
				int maxOccurence2=-1;
				foreach(GameObject g in isolatedMaxMill)
				{
					if(GameManager.instance.VoisinsDeCouleur(g,MyColour).Count>maxOccurence2)
					{
						maxOccurence2=GameManager.instance.VoisinsDeCouleur(g,MyColour).Count;
						theMove=g;
					}
				}
			}
			else
			{
				theMove = isolatedMaxMill.ToArray () [0];
			}


		}
		return theMove;
	}

	/// <summary>
	/// Picks one SecondPositions2 result: null for an empty list, otherwise a random choice among
	/// the positions with the most free neighbours per VoisinsLibre.
	/// </summary>
	public GameObject TratAfterSecondPositions(List<GameObject> positions)
	{
		GameObject theMove = null;

		// Starting at 0 means that when no position has a free neighbour, all of them tie and the
		// random pick covers the whole list.
		int maxOccurence = 0;
		if (positions.Count == 0) {
			return theMove;
		} else if (positions.Count == 1) {
			theMove = positions.ToArray () [0];
		} else {


			List<GameObject> isolatedMaxFreeNeighbours = new List<GameObject> ();
			foreach (GameObject g in positions) {
				if (GameManager.instance.VoisinsLibre (g).Count > maxOccurence) {
					maxOccurence = GameManager.instance.VoisinsLibre (g).Count;

				}	
			}
			
			foreach (GameObject g in positions) {
				if (GameManager.instance.VoisinsLibre (g).Count == maxOccurence) {
					isolatedMaxFreeNeighbours.Add (g);
				}	
			}

			if(isolatedMaxFreeNeighbours.Count>1)
			{				
					theMove=isolatedMaxFreeNeighbours.ToArray()[Random.Range(0,isolatedMaxFreeNeighbours.Count)];
			}
			else if(isolatedMaxFreeNeighbours.Count==1)
			{
				theMove = isolatedMaxFreeNeighbours.ToArray () [0];
			}
		}
		
		return theMove;
	}
	

	/// <summary>
	/// Picks one blocking placement in three stages: the highest opponent-neighbour score, then the
	/// most "Vert" neighbours, then the most free neighbours. Returns null for an empty list.
	/// </summary>
	public GameObject TreatAfterPlayIfOppositeWillTrio(List<GameObject> positions)
	{
		GameObject theMove = null;
		
		if (positions.Count == 0)
		{
			return theMove;
		}
		else
		{
			if(positions.Count>1)
			{

				

				int maxOccurence = 0;

				List<GameObject> isolatedMax = new List<GameObject> ();
				foreach (GameObject g in positions) {
					// A position's score is the larger of its VoisinsDeCouleur and
					// Voisins2DeCouleur counts for OppositeColour, and maxOccurence ends as the
					// highest score. Example: counts (1, 3) and (2, 0) give scores 3 and 2, so the
					// maximum is 3.
					if (GameManager.instance.VoisinsDeCouleur (g, OppositeColour).Count > maxOccurence || GameManager.instance.Voisins2DeCouleur(g,OppositeColour).Count > maxOccurence) {
						maxOccurence = GameManager.instance.VoisinsDeCouleur (g, OppositeColour).Count>GameManager.instance.Voisins2DeCouleur (g, OppositeColour).Count?GameManager.instance.VoisinsDeCouleur (g, OppositeColour).Count:GameManager.instance.Voisins2DeCouleur (g, OppositeColour).Count;
						
					}	
				}
				
				foreach (GameObject g in positions) {
					// Both counts are at most the maximum, so either count being equal to it means
					// the position's score is the maximum.
					if (GameManager.instance.VoisinsDeCouleur (g, OppositeColour).Count == maxOccurence || GameManager.instance.Voisins2DeCouleur(g, OppositeColour).Count == maxOccurence) {
						isolatedMax.Add (g);
					}	
				}
				
				if(isolatedMax.Count>1)
				{
					int maxOccurence2 = 0;
					List<GameObject> isolatedMaxAfterChecking = new List<GameObject> ();
					foreach (GameObject g in isolatedMax) {
						// Among the tied positions, keeps those with the most "Vert" neighbours;
						// starting at 0 keeps all of them when none has any.
						if (GameManager.instance.VoisinsDeCouleur (g,"Vert").Count > maxOccurence2) {
							maxOccurence2 = GameManager.instance.VoisinsDeCouleur (g, "Vert").Count;
						}	
					}
					
					
					foreach (GameObject g in isolatedMax) {
						if (GameManager.instance.VoisinsDeCouleur (g, "Vert").Count == maxOccurence2) {
							isolatedMaxAfterChecking.Add (g);
						}	
					}

					if(isolatedMaxAfterChecking.Count>1)
					{
						// Starting at -1 guarantees a choice, and the strict comparison keeps the
						// first of equal free-neighbour counts.
						int maxOccurence3=-1;
						foreach(GameObject g in isolatedMaxAfterChecking)
						{
							if(GameManager.instance.VoisinsLibre(g).Count>maxOccurence3)
							{
								maxOccurence3=GameManager.instance.VoisinsLibre(g).Count;
								theMove=g;
							}
						}
					}
					else
					{
						theMove = isolatedMaxAfterChecking.ToArray () [0];
					}

					
				}
				else
				{
					theMove = isolatedMax.ToArray () [0];
				}
				
			}
			else
			{
				theMove = positions.ToArray () [0];
			}
		}
		
		return theMove;
	}

    /// <summary>
    /// Takes one opponent coin after a level-4 placement mill. Candidates come from
    /// CaptureIfOppositeWillTrio2 while MyBackCoins still has coins, or from
    /// CaptureIfOppositeMoveWillTrio2 once it is empty. Next come getElementsToCapture("vert") and
    /// finally getElementToCapture.
    /// </summary>
    public void Capture4()
    {
		GameObject positionElement;
		// The target for the captured coin is found first; the move below happens only when both
		// it and the chosen position are non-null.
		GameObject toKeep = TokeepPosition ();
        List<GameObject> ListElementPositions = new List<GameObject>();

		if (MyBackCoins.Count > 0) {
			ListElementPositions = CaptureIfOppositeWillTrio2 ();
		} else {
			ListElementPositions = CaptureIfOppositeMoveWillTrio2 ();
		}

		if(ListElementPositions.Count!=0)
        {
			if(ListElementPositions.Count>1)
			{
				positionElement=ListElementPositions.ToArray()[Random.Range(0,ListElementPositions.Count)];
			}
			else
			{
				positionElement=ListElementPositions.ToArray()[0];
			}
        }
        else
        {
			ListElementPositions=getElementsToCapture("vert");
			if(ListElementPositions.Count!=0)
			{
				if(ListElementPositions.Count>1)
				{
					positionElement=ListElementPositions.ToArray()[Random.Range(0,ListElementPositions.Count)];
				}
				else
				{
					positionElement=ListElementPositions.ToArray()[0];
				}
			}
			else
			{
            	positionElement = getElementToCapture ();
			}
        }
        if (positionElement != null && toKeep != null)
        {
            // The captured coin is the first child of the chosen position object, and it is moved
            // onto toKeep.
            move(positionElement.transform.GetChild(0).gameObject, toKeep);
        }

        // Only logs when the opponent has no coins left on the board; the turn methods still call
        // checkIfGameOver afterwards.
        List<GameObject> pieces = ColouredPositions(OppositeColour);
        if (pieces.Count == 0)
        {
			Debug.Log ("GAME OVER! Red player has no more coin on the board");
        }

        // Clears the pending-capture flags whether or not a capture was made.
        tourCapture = false;
        GameManager.instance.Player1MustCapture = false;
    }

    /// <summary>
    /// Level 4 turn: follows nextPlay3's order, but each placement list is narrowed by a Treat/Trat
    /// helper and blocking uses PlayIfOppositeWillTrio2. Board moves match nextPlay3, including the
    /// call to Capture3.
    /// </summary>
    public void nextPlay4()
    {
        GameObject toMove = null;
        GameObject ToPosition;
        List<GameObject> Mills = new List<GameObject>();

        if (MyBackCoins.Count > 0)
        {
            toMove = MyBackCoins.ToArray()[MyBackCoins.Count - 1];
            Mills = MyPlayIfTrio2();
			if (Mills.Count != 0)
			{			
				// These positions complete a mill, so Capture4 follows right after the placement.
				ToPosition=TreatAfterMyPlayIfTrio(Mills);
				move(toMove, ToPosition);
				tourCapture=true;
				GameManager.instance.capturing = 1;
				Capture4(); //We check if MachinePlayer can get any capture.
				GameManager.instance.capturing = 0;
			}
			else
			{
				Mills = PlayIfOppositeWillTrio2();
				if(Mills.Count!=0)
				{
					ToPosition=TreatAfterPlayIfOppositeWillTrio(Mills);
					move(toMove, ToPosition);
				}
				else
				{

					Mills = SecondPositions2();
					if (Mills.Count != 0)
					{
						ToPosition=TratAfterSecondPositions(Mills);
						if(ToPosition==null)
						{
							Debug.Log(" Problem treating the element");
						}
						else
						{
							move(toMove, ToPosition);
						}
					}
					else
					{
						Mills = FirstPositions2();
						if (Mills.Count != 0)
						{
							if(Mills.Count>1)
							{
								ToPosition=Mills.ToArray()[Random.Range(0,Mills.Count)];
							}
							else
							{
								ToPosition=Mills.ToArray()[0];
							}
							move(toMove, ToPosition);
							
						}
						else
						{
							Debug.Log("Game over! No more play possible");
						}
						
					}
				}
			}
            // Removed after any placement attempt, whether or not a target was found.
            MyBackCoins.Remove(toMove);
        }
        else
        {


			List<GameObject> positions = ToMoveOnTheBoard3 ();
			if (positions != null && positions.Count == 2) 
			{
				toMove = positions.ToArray () [0];
				ToPosition = positions.ToArray () [1];
				if (willBreak) 
				{
					traitementIfTrio();
					willBreak=false;
				}
				move(toMove, ToPosition);
				GameManager.instance.setdeplacement1("PieceForPlayer1");
				if (GameManager.instance.Mill(ToPosition))
				{
					tourCapture=true;
					GameManager.instance.capturing = 1;
					Capture3(); //We check if MachinePlayer can get any capture.
					GameManager.instance.capturing = 0;
				}
			}
			else
			{
				Debug.Log("GAME OVER! No more possible move!");
			}

        }

		GameManager.instance.checkIfGameOver ();
       
    }
}
