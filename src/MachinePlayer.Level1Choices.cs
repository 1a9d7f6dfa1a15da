/*
 * Level-one decision helpers for the machine player on a board of scene objects named Pos1 to
 * Pos24, each with a Plane component whose item is the piece standing there. ToMoveOnTheBoard0
 * returns a move as a [piece, destination] list. It first takes candidate pairs from WillMakeTrio2
 * and screens them with the Player1 trio marks, and otherwise falls back to justASingleMove.
 * Capture0 joins getElementToCapture0 and TokeepPosition to move an opposite-colour piece into an
 * empty prison slot, then clears the capture flags it shares with GameManager. Many choices go
 * through UnityEngine.Random, so the same board can produce different moves.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using System;

public partial class MachinePlayer : MonoBehaviour {

	/// <summary>
	/// For an empty, non-corner position tr, collects the pairs of positions on either side of tr
	/// along a line where both hold a piece whose name equals color, ignoring case. Returns null
	/// for an occupied tr or a corner, otherwise a list of 0, 2 or 4 entries read two at a time.
	/// Pos5, Pos11, Pos14 and Pos20 test two lines and the other middle positions test one.
	/// Example: tr = Pos2, color "RED" and pieces named "red" on Pos1 and Pos3 give [Pos1, Pos3].
	/// </summary>
	public List<GameObject> ColouredCouple1(GameObject tr, String color){
		// An occupied position cannot be the target, so the result is null rather than an empty
		// list. The item test uses Unity's object-to-bool conversion, which is false for a missing
		// or destroyed object.
		if (tr.GetComponent<Plane> ().item) {
			return null;
		}
			


		// These eight corner positions have no flanking pair in the table below, so they return
		// null before any lookup.
		if (tr == GameObject.Find ("Pos1")) {
			return null;
		} else if (tr == GameObject.Find ("Pos3")) {
			return null;
		} else if (tr == GameObject.Find ("Pos7")) {
			return null;
		} else if (tr == GameObject.Find ("Pos9")) {
			return null;
		} else if (tr == GameObject.Find ("Pos16")) {
			return null;
		} else if (tr == GameObject.Find ("Pos18")) {
			return null;
		} else if (tr == GameObject.Find ("Pos22")) {
			return null;
		} else if (tr == GameObject.Find ("Pos24")) {
			return null;
		}
		GameObject cr, cr1;
		List<GameObject> liste = new List<GameObject>();
		// Each branch names its flanking positions by hard-coded Pos names, and GameObject.Find
		// resolves them on every call. A pair is added only when both positions exist, both have a
		// Plane, both hold an item and both item names match color.
		if (tr.gameObject == GameObject.Find ("Pos2")) {
			cr1 = GameObject.Find ("Pos1");
			cr = GameObject.Find ("Pos3");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			return liste;			
		} else if (tr.gameObject == GameObject.Find ("Pos5")) {
			cr1 = GameObject.Find ("Pos4");
			cr = GameObject.Find ("Pos6");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}


			// Pos5 also tests a second line, Pos2 and Pos8, so up to four entries come back, with
			// the Pos4 and Pos6 pair first.
			cr1 = GameObject.Find ("Pos2");
			cr = GameObject.Find ("Pos8");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			return liste;
		} else if (tr.gameObject == GameObject.Find ("Pos8")) {
			cr1 = GameObject.Find ("Pos7");
			cr = GameObject.Find ("Pos9");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			return liste;
		} else if (tr.gameObject == GameObject.Find ("Pos17")) {
			cr1 = GameObject.Find ("Pos16");
			cr = GameObject.Find ("Pos18");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			return liste;	
		} else if (tr.gameObject == GameObject.Find ("Pos23")) {
			cr1 = GameObject.Find ("Pos22");
			cr = GameObject.Find ("Pos24");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			return liste;			
		} else if (tr.gameObject == GameObject.Find ("Pos20")) {
			cr1 = GameObject.Find ("Pos19");
			cr = GameObject.Find ("Pos21");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			
			cr1 = GameObject.Find ("Pos17");
			cr = GameObject.Find ("Pos23");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			return liste;	
		} else if (tr.gameObject == GameObject.Find ("Pos10")) {
			// This branch tests the items with != null, which for Unity objects gives the same
			// result as the bool conversion used in the other branches.
			cr1 = GameObject.Find ("Pos1");
			cr = GameObject.Find ("Pos22");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item != null)
					if (cr.GetComponent<Plane> ().item != null)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			return liste;	
		} else if (tr.gameObject == GameObject.Find ("Pos11")) {
			cr1 = GameObject.Find ("Pos10");
			cr = GameObject.Find ("Pos12");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			
			cr1 = GameObject.Find ("Pos4");
			cr = GameObject.Find ("Pos19");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			return liste;
		} else if (tr.gameObject == GameObject.Find ("Pos12")) {
			cr1 = GameObject.Find ("Pos7");
			cr = GameObject.Find ("Pos16");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			return liste;	
		} else if (tr.gameObject == GameObject.Find ("Pos13")) {
			// Unlike most branches, this one has no return of its own and reaches the final return
			// liste, which gives the same result.
			cr1 = GameObject.Find ("Pos9");
			cr = GameObject.Find ("Pos18");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			
		} else if (tr.gameObject == GameObject.Find ("Pos15")) {
			cr1 = GameObject.Find ("Pos3");
			cr = GameObject.Find ("Pos24");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			
		} else if (tr.gameObject == GameObject.Find ("Pos14")) {
			cr1 = GameObject.Find ("Pos13");
			cr = GameObject.Find ("Pos15");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}

			cr1 = GameObject.Find ("Pos6");
			cr = GameObject.Find ("Pos21");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			return liste;	
		} else if (tr.gameObject == GameObject.Find ("Pos4")) {
			cr1 = GameObject.Find ("Pos1");
			cr = GameObject.Find ("Pos7");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			return liste;	
		} else if (tr.gameObject == GameObject.Find ("Pos19")) {
			cr1 = GameObject.Find ("Pos16");
			cr = GameObject.Find ("Pos22");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			return liste;	
		} else if (tr.gameObject == GameObject.Find ("Pos6")) {
			cr1 = GameObject.Find ("Pos3");
			cr = GameObject.Find ("Pos9");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}
			return liste;
		} else if (tr.gameObject == GameObject.Find ("Pos21")) {
			cr1 = GameObject.Find ("Pos18");
			cr = GameObject.Find ("Pos24");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane> () != null && cr.GetComponent<Plane> () != null)
				if (cr1.GetComponent<Plane> ().item)
					if (cr.GetComponent<Plane> ().item)
						if (cr1.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()) {
							if(cr.GetComponent<Plane> ().item.name.ToUpper () == color.ToUpper ()){
								liste.Add (cr1);
								liste.Add (cr);
							}
						}


			return liste;

		}

		// Reached by Pos13, Pos15 and any name not in the table; an unlisted position gets an
		// empty list, not null.
		return liste;	
	}


	/// <summary>
	/// For the opposite colour, draws a random position and then a random same-colour neighbour of
	/// it, and asks getNextPosition for the spot that pair leads to. A draw that gives null is
	/// removed and another is taken, so candidates are sampled at random without repeats. The first
	/// non-null spot is returned, or null once every position and neighbour has been tried.
	/// </summary>
	public GameObject getNextOppositeMove0(){
		List<GameObject> lst2;
		List<GameObject> lst = null;
		GameObject res = null;
		lst = ColouredPositions (OppositeColour);
		// The two labels form nested retry loops: againing1 retries neighbours of the current pos,
		// and again1 draws a new pos once those neighbours run out.
		again1:
		if (lst.Count != 0) {
			GameObject pos = lst.ToArray () [UnityEngine.Random.Range (0, lst.Count)];
			lst2 = GameManager.instance.VoisinsMemeCouleur (pos);
		againing1:
			if (lst2.Count != 0) {
				GameObject pos2 = lst2.ToArray () [UnityEngine.Random.Range (0, lst2.Count)];
				res = getNextPosition (pos, pos2);
				if (res == null) {
					lst2.Remove (pos2);
					goto againing1;
				}
			
			} else {
				// Dropping pos shrinks the outer pool, and that shrinking is what ends the search
				// when no pair yields a spot.
				lst.Remove (pos);
				goto again1;
			}


		}
	
		return res;
	}
		

	/// <summary>
	/// Builds MyColour candidate moves as a flat list of pairs: each even index is a piece (child 0
	/// of a position) and the next entry is its free destination. The first pass keeps free spots
	/// that getNextPosition links to a MyColour neighbour and that neighbour's same-colour
	/// neighbour. The second pass keeps free spots for which ColouredCouple reports pairs. In both
	/// passes, every other MyColour neighbour of the spot is offered as the piece to move there.
	/// The same move can appear more than once, and an empty list, not null, means none was found.
	/// </summary>
	public List<GameObject> WillMakeTrio2(){


		GameObject v1=null;
		GameObject v2 = null;
		List<GameObject> validmove =new List<GameObject> ();
		List<GameObject> emp = FreePositions ();
		if (emp != null && emp.Count != 0) {
			for (int i = 0; i < emp.Count; i++) {
				v2 = emp [i]; 
				List<GameObject> lstdc = GameManager.instance.VoisinsDeCouleur (v2, MyColour);
				if (lstdc != null && lstdc.Count != 0) {
					for (int index = 0; index < lstdc.Count; index++) {
						GameObject colouredvoisins = lstdc [index];
						List<GameObject> listmemencouleur = GameManager.instance.VoisinsMemeCouleur (colouredvoisins);
						if (listmemencouleur != null && listmemencouleur.Count != 0) {
							for (int j = 0; j < listmemencouleur.Count; j++) {
								GameObject memecouleur = listmemencouleur [j];
								// v2 qualifies when getNextPosition, given this neighbour and its
								// same-colour neighbour, returns v2 itself.
								if (getNextPosition (colouredvoisins, memecouleur) == v2) {
									List<GameObject> lstdc2 = GameManager.instance.VoisinsDeCouleur (v2, MyColour);
									// More than one MyColour neighbour is required because
									// colouredvoisins is excluded as a mover below, so at least
									// one other neighbour must exist.
									if (lstdc2.Count > 1) {
										for (int ind = 0; ind < lstdc2.Count; ind++) {
											v1 = lstdc2 [ind];

											if (v1 != colouredvoisins) {
												// The piece is taken as the first child of its
												// position object, which is why pieces and positions
												// alternate in validmove.
												validmove.Add (v1.transform.GetChild(0).gameObject);
												validmove.Add (v2);
											}
										}
									}


							
								}




							}
						}
					}
				}
						
			}	
			emp = FreePositions();
			for (int idx = 0; idx < emp.Count; idx++) {
				v2 = emp [idx];
				// The second pass treats a ColouredCouple result of 2 entries as one pair and 4
				// entries as two pairs; any other count adds nothing.
				List<GameObject> lstdcouplczero = ColouredCouple (v2, MyColour);
				if (lstdcouplczero != null && lstdcouplczero.Count != 0) {
					if (lstdcouplczero.Count == 2) {
						
							GameObject c1 = lstdcouplczero.ToArray () [0];
							GameObject c2 = lstdcouplczero.ToArray () [1];
							List<GameObject> lstdc = GameManager.instance.VoisinsDeCouleur (v2, MyColour);
							if (lstdc.Count > 1) {
								for (int indexc = 0; indexc < lstdc.Count; indexc++) {
									v1 = lstdc [indexc];
									// Both members of the pair are excluded as movers, so the
									// moved piece is never one of the two it is meant to join.
									if (v1 != c1 && v1 != c2) {
										validmove.Add (v1.transform.GetChild(0).gameObject);
										validmove.Add (v2);	
								
									}
								}

						}
					} else if (lstdcouplczero.Count == 4) {
						GameObject c1 = lstdcouplczero.ToArray () [0];
						GameObject c2 = lstdcouplczero.ToArray () [1];
						List<GameObject> lstdc = GameManager.instance.VoisinsDeCouleur (v2, MyColour);
						if (lstdc.Count > 1) {
							for (int indexc = 0; indexc < lstdc.Count; indexc++) {
								v1 = lstdc [indexc];
								if (v1 != c1 && v1 != c2) {
									validmove.Add (v1.transform.GetChild(0).gameObject);
									validmove.Add (v2);	
							
								}
							}

						}

						// The second pair reuses lstdc from the first, since the neighbours of v2
						// are the same for both checks.
						c1 = lstdcouplczero.ToArray () [2];
						c2 = lstdcouplczero.ToArray () [3];
						if (lstdc.Count > 1) {
							for (int indexc = 0; indexc < lstdc.Count; indexc++) {
								v1 = lstdc [indexc];
								if (v1 != c1 && v1 != c2) {
									validmove.Add (v1.transform.GetChild(0).gameObject);
									validmove.Add (v2);	
							
								}
							}

						}
					}
				}
			}
		}
					
		if (validmove != null && validmove.Count != 0) {
			Debug.Log ("lstRetour " + validmove.Count);
		}
		return validmove;

	}




	/// <summary>
	/// Fallback move: walks the free positions in order and skips any for which CanMakeAtrio with
	/// MyColourName returns a non-empty list. It stops at the first remaining position that has a
	/// MyColour neighbour and picks one of those neighbours at random. Example: with free [A, B],
	/// where A gives a non-empty CanMakeAtrio result and B has own neighbours X and Y, the move is
	/// the piece on X or Y to B. Returns null when no free position qualifies.
	/// </summary>
	public List<GameObject> justASingleMove(){
		List<GameObject> lstdc = null;
		GameObject save = null;
		GameObject goNextQ1 = null;
		lstdc = FreePositions ();
		bool found = false;
		int index = 0;
		if (lstdc != null && lstdc.Count != 0){
			while (!found && index < lstdc.Count) {
				goNextQ1 = lstdc.ToArray () [index];
				if (CanMakeAtrio (goNextQ1, MyColourName) != null && CanMakeAtrio (goNextQ1, MyColourName).Count != 0) {
					index++;
				} else {
				
					List<GameObject> lstd = GameManager.instance.VoisinsDeCouleur (goNextQ1, MyColour);
					if (lstd != null && lstd.Count != 0) {
					
						save = lstd.ToArray () [UnityEngine.Random.Range (0, lstd.Count)];
						// Setting found ends the loop after this pass, so goNextQ1 still holds
						// this destination when save is used below.
						found = true;
					}
					index++;
				}

			}
			if (save != null) {

				// If the chosen piece's position is in a mill according to GameManager.Mill, the
				// shared willBreak flag is set; this method sets it but does not clear it.
				if (GameManager.instance.Mill (save)) {
					willBreak = true;
				}
				List<GameObject> tmplstSingle = new List<GameObject> ();
				tmplstSingle.Add (save.transform.GetChild (0).gameObject);
				tmplstSingle.Add (goNextQ1);
				return tmplstSingle;
			}


			return null;
		}
		return null;
	}



	/// <summary>
	/// Picks the final board move as a two-element list [piece, destination]. It returns the first
	/// WillMakeTrio2 pair whose piece passes the Player1 trio checks, and otherwise returns
	/// justASingleMove's result. It therefore returns null only when that fallback finds nothing.
	/// </summary>
	public List<GameObject> ToMoveOnTheBoard0(){
		List<GameObject> tmplst = WillMakeTrio2 ();
		again:
		if (tmplst == null || tmplst.Count < 2) {
			tmplst = justASingleMove ();
			if (tmplst == null) {
				return null;
			} else {
				return tmplst;
			}
		}
		int i = 0;
		bool found = false;
		for (; i < tmplst.Count - 1 ; i = i + 2) {
			GameObject go1 = tmplst.ToArray () [i];
			GameObject go2 = tmplst.ToArray () [i + 1];
			// A pair passes if the piece has no iswastrio mark or has nbdeplacement of at least 2,
			// or if its destination name differs from postrio, or if getifisonlyfree returns 1 for
			// the piece's current position. Example: iswastrio true, nbdeplacement 1, postrio
			// "Pos5" and destination Pos5 fail the first two tests and pass only through the
			// third.
			if ((!go1.GetComponent<Player1> ().iswastrio || go1.GetComponent<Player1> ().nbdeplacement >= 2) || 
				((go1.GetComponent<Player1> ().iswastrio) && (go2.name.ToString() != go1.GetComponent<Player1> ().postrio)) ||
				(GameManager.instance.getifisonlyfree( go1.transform.parent.name.ToString(), "PieceForPlayer1") == 1 )) {
				// A marked piece that has moved at least twice has its mark and postrio cleared,
				// so later checks stop comparing its destination with postrio.
				if (go1.GetComponent<Player1> ().iswastrio && go1.GetComponent<Player1> ().nbdeplacement >= 2) {
					go1.GetComponent<Player1> ().iswastrio = false;
					go1.GetComponent<Player1> ().postrio = string.Empty;
				}
				Debug.LogWarning ("postrio :" + go1.GetComponent<Player1> ().postrio);
				List<GameObject> lstRetour = new List<GameObject> ();
				lstRetour.Add (go1);
				lstRetour.Add (go2);
				return lstRetour;
			} 
		} 
		if (!found) {
			
			
			Debug.LogWarning ("peut pas former de trio!!");
			tmplst = null;
			goto again;
		}
		Debug.LogWarning ("va former de trio!!" + tmplst.ToArray()[i].name + " To " + tmplst.ToArray () [i + 1].name);
		List<GameObject> lstRetour1 = new List<GameObject> ();
		lstRetour1.Add (tmplst.ToArray () [i]);
		lstRetour1.Add (tmplst.ToArray () [i + 1]);
		return lstRetour1;

	}

	/// <summary>
	/// Draws a random opposite-colour position to capture. A position for which GameManager.Mill is
	/// true is dropped and another is drawn, unless nbTriosRouges equals the count of
	/// opposite-colour positions returned by ColouredPositions. Returns null when the list starts
	/// empty or every candidate is dropped.
	/// </summary>
	public GameObject getElementToCapture0(){
		List<GameObject> lstOpponent =null;
		GameObject res = null;
		lstOpponent = ColouredPositions (OppositeColour);
		again:
		if (lstOpponent.Count != 0) {
			GameObject go = lstOpponent.ToArray () [UnityEngine.Random.Range (0, lstOpponent.Count)];
			if (GameManager.instance.Mill (go) && nbTriosRouges != ColouredPositions (OppositeColour).Count) {
				lstOpponent.Remove (go);
				goto again;
			}
			res = go;
		}
		return res;
	}

	/// <summary>
	/// Returns the first Player1Prison-tagged object with no children, in the order
	/// FindGameObjectsWithTag lists them, or null when every slot holds something.
	/// </summary>
	public GameObject TokeepPosition(){
		GameObject res = null;
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Player1Prison")) {
			
			if (go.transform.childCount == 0) {
				res = go;
				break;
			}
		}
		return res;
	}

	/// <summary>
	/// Moves the chosen opponent piece into a free prison slot. The capture flags are cleared even
	/// when nothing was moved, so the turn never stalls waiting for a capture.
	/// </summary>
	public void Capture0(){
		GameObject goToCapture = getElementToCapture0 ();
		GameObject toKeep =  TokeepPosition();
		if (goToCapture != null && toKeep != null) {
			// Child 0 of the chosen position is the piece itself, so the piece moves to the prison
			// slot and the board position stays where it is.
			move (goToCapture.transform.GetChild(0).gameObject, toKeep);
		}
		List<GameObject> lstcp1 = ColouredPositions (OppositeColour);
		tourCapture = false;
		GameManager.instance.Player1MustCapture = false;

	}




	/// <summary>
	/// UnityEngine.Random.Range with int arguments excludes the upper bound, so the index falls in
	/// 0..Count-1. Null or empty input gives null.
	/// </summary>
	public GameObject getRandomPositionFromList(List<GameObject> lst){
		if (lst == null) {
			return null;
		}
		if (lst.Count == 0) {
			return null;
		}
		return lst.ToArray()[UnityEngine.Random.Range(0, lst.Count)];
	}

	/// <summary>
	/// Returns 1 when pos was removed, and 0 for a null or empty list or when pos is absent.
	/// List.Remove drops only the first match, so any duplicates of pos stay in the list.
	/// </summary>
	public int deletePositionFromList(List<GameObject> lst,GameObject pos){
		if (lst == null) {
			return 0;
		}
		if (lst.Count == 0) {
			return 0;
		}
		if(lst.Remove (pos)){
			return 1;
		}
		return 0;
	}
}
