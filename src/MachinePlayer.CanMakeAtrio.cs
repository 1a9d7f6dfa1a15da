/*
 * Finds, for one point among Pos1 to Pos24, every line of three whose other two points both hold
 * an item named like the requested color, using a fixed table of lines written out as one branch
 * per point. The method first matches tr against each point in turn by a scene lookup, then looks
 * up that point's partners by name. For each pair it reads both partners' Plane components and the
 * names of the items they hold, and compares those names with colorName. Matches come back in a
 * fresh list as consecutive pairs, in the order the branch checks them. No state is kept between
 * calls, so each result reflects whatever items the Plane components hold at the moment of the
 * call.
 */
using UnityEngine;
using System.Collections.Generic; 
using System;
using UnityEngine.UI; 

public partial class MachinePlayer : MonoBehaviour {

    /// <summary>
    /// Returns the points that would complete a line of three with tr in colorName, as consecutive
    /// pairs: entries 2k and 2k+1 are the other two points of one line. tr's own Plane and item are
    /// never read, so pairs are reported whether or not tr is already occupied. A point on three
    /// lines yields at most 6 entries, and a point on two lines at most 4.
    /// </summary>
    public List<GameObject> CanMakeAtrio(GameObject tr, string colorName) {

        // A new list is built on every call, so callers may keep or change it without affecting
        // later calls.
        List<GameObject> canAtrio = new List<GameObject>();
        // Both holders are reassigned before every check, so nothing carries over from the
        // previous pair.
        GameObject moveNext1;
        GameObject moveNext2;

        // 1.
        if(tr == GameObject.Find("Pos1")) {
            // 순서대로 가서 하나씩 확인해야함 테두리 검사

            // i. 2, 3 확인
            moveNext1 = GameObject.Find("Pos2");
            // Pos1 lies on three lines: 1-2-3, 1-10-22 and 1-4-7.
            moveNext2 = GameObject.Find("Pos3");
            // The condition short-circuits in this order: both points found, both carry a Plane,
            // both hold an item, then both item names equal colorName ignoring case. colorName is
            // read only after both items exist, so a null colorName goes unnoticed on an empty
            // pair and throws once two occupied points are reached. The whole name must match:
            // "Black" matches "BLACK", but a name with any extra text does not.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                // Both points of a pair are added together, first-listed first, so the list length
                // is always even and pairs never split. No point repeats within one branch, so the
                // list holds no duplicates.
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 10, 22 확인
            moveNext1 = GameObject.Find("Pos10");
            // GameObject.Find returns only active objects, so a deactivated or missing point reads
            // as null and its pair is skipped instead of throwing.
            moveNext2 = GameObject.Find("Pos22");
            // Example: Pos2 and Pos3 hold items named White and colorName is "white", so the first
            // check added [Pos2, Pos3]. If Pos10 holds White but Pos22 holds Black, this check
            // fails at the last name test and nothing is added, so a mixed pair never contributes
            // half an entry.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // iii. 4 , 7 확인
            moveNext1 = GameObject.Find("Pos4");
            // If Pos4 and Pos7 also hold White items, the example list grows to [Pos2, Pos3, Pos4,
            // Pos7]. Entries follow this check order and not point numbers, so when all three
            // match, the lines come out as 1-2-3, then 1-10-22, then 1-4-7.
            moveNext2 = GameObject.Find("Pos7");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()){
                // Count divided by two gives how many lines tr would close with colorName; for
                // Pos1 that is 0 to 3.
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // Every branch returns, so tr is matched against at most one point. The comparison
            // uses Unity object equality, so a null or destroyed tr equals a PosN that Find did
            // not return. In that case, with Pos1 absent, a null tr is handled as Pos1.
            return canAtrio;
        }

        // 2.
        if (tr == GameObject.Find("Pos2")) {
            // i. 1, 3 확인
            moveNext1 = GameObject.Find("Pos1");
            // Matching is by object identity, not by name. A different object that is also named
            // Pos2 fails the test above, because GameObject.Find returns a single object and tr
            // must be that very object.
            moveNext2 = GameObject.Find("Pos3");
            // Pos2 lies on two lines, 1-2-3 and 2-5-8, so at most 4 entries come back.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 5, 8 확인
            moveNext1 = GameObject.Find("Pos5");
            moveNext2 = GameObject.Find("Pos8");
            // Each GetComponent call here is a separate lookup. The condition makes up to six for
            // one pair, and no result is cached between pairs or between calls.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()){
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            // Returning here skips the 22 later branches, so their Find calls are never made when
            // tr is Pos2.
            return canAtrio;
        }

        // 3.
        if (tr == GameObject.Find("Pos3")) {
            // i. 2, 1 확인
            moveNext1 = GameObject.Find("Pos2");
            // Points within a pair are not in ascending order (2 before 1 here, 19 before 4 under
            // Pos11), so callers should not assume any order inside a pair.
            moveNext2 = GameObject.Find("Pos1");
            // Pos3 lies on three lines: 1-2-3, 3-6-9 and 3-15-24.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 6, 9 확인
            moveNext1 = GameObject.Find("Pos6");
            moveNext2 = GameObject.Find("Pos9");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 15, 24 확인
            moveNext1 = GameObject.Find("Pos15");
            // Pos15 and Pos24 close 3-15-24. When all three of Pos3's lines have their partners
            // holding colorName items, the list has six entries: [Pos2, Pos1, Pos6, Pos9, Pos15,
            // Pos24].
            moveNext2 = GameObject.Find("Pos24");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            // A two-entry list from this branch means exactly one of the three lines matched. The
            // points themselves show which line it was, because the pair always takes the first
            // slots whichever line it came from.
            return canAtrio;
        }

        // 4.
        if (tr == GameObject.Find("Pos4")) {
            // i. 1, 7 확인
            moveNext1 = GameObject.Find("Pos1");
            // The table holds 20 lines, each written under all three of its points. Twelve points
            // lie on three lines and twelve on two, which gives the 60 line memberships the
            // branches check one by one.
            moveNext2 = GameObject.Find("Pos7");
            // Pos4 lies on 1-4-7, 4-11-19 and 4-5-6.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 11, 19 확인
            moveNext1 = GameObject.Find("Pos11");
            moveNext2 = GameObject.Find("Pos19");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // iii. 5, 6 확인
            moveNext1 = GameObject.Find("Pos5");
            // Pos5 and Pos6 are checked last, so a match on 4-5-6 always comes after any match on
            // 1-4-7 or 4-11-19 in the list for Pos4.
            moveNext2 = GameObject.Find("Pos6");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;
        }

        // 5.
        if (tr == GameObject.Find("Pos5")) {
            // i. 4, 6 확인
            moveNext1 = GameObject.Find("Pos4");
            moveNext2 = GameObject.Find("Pos6");
            // Pos5 lies on two lines only, 4-5-6 and 2-5-8.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                // Example: Pos4 and Pos6 hold Black items, Pos2 holds Black and Pos8 is empty.
                // With colorName "black" the result is [Pos4, Pos6], a Count of 2, meaning one
                // line.
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 2, 8 확인
            moveNext1 = GameObject.Find("Pos2");
            moveNext2 = GameObject.Find("Pos8");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            // An empty list from this branch means neither 4-5-6 nor 2-5-8 has both other points
            // holding colorName. It says nothing about whether Pos5 itself holds an item.
            return canAtrio;
        }

        // 6.
        if(tr == GameObject.Find("Pos6")) {
            // i. 4, 5 확인
            moveNext1 = GameObject.Find("Pos4");
            moveNext2 = GameObject.Find("Pos5");
            // Pos6 lies on 4-5-6, 3-6-9 and 6-14-21.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 3, 9 확인
            moveNext1 = GameObject.Find("Pos3");
            moveNext2 = GameObject.Find("Pos9");
            // This condition differs from the other 59 only in the two points it reads. All of
            // them must keep the same form, or one line would be judged by different rules
            // depending on which of its points is asked about.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }


            // iii. 14, 21 확인
            moveNext1 = GameObject.Find("Pos14");
            // When tr is Pos6 and all six partners hold colorName items, the list is [Pos4, Pos5,
            // Pos3, Pos9, Pos14, Pos21].
            moveNext2 = GameObject.Find("Pos21");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;
        }

        // 7.
        if (tr == GameObject.Find("Pos7")) {
            // i. 1, 4 확인
            moveNext1 = GameObject.Find("Pos1");
            moveNext2 = GameObject.Find("Pos4");
            // Pos7 lies on 1-4-7, 7-12-16 and 7-8-9.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 12, 16 확인
            moveNext1 = GameObject.Find("Pos12");
            // Pos12 and Pos16 form 7-12-16. If Pos12 holds a matching item and Pos16 has a Plane
            // but no item, the condition fails at the second item test, so a half-filled line
            // yields no entries.
            moveNext2 = GameObject.Find("Pos16");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // iii. 8, 9 확인
            moveNext1 = GameObject.Find("Pos8");
            moveNext2 = GameObject.Find("Pos9");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;

        }

        // 8.
        if (tr == GameObject.Find("Pos8")) {
            // i. 9, 7 확인
            moveNext1 = GameObject.Find("Pos9");
            moveNext2 = GameObject.Find("Pos7");
            // Pos8 lies on two lines, 7-8-9 and 2-5-8.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 5, 2 확인
            moveNext1 = GameObject.Find("Pos5");
            // Pos5 and Pos2 close 2-5-8 from this end. If both hold colorName and 7-8-9 does not
            // match, the list is [Pos5, Pos2], with the higher-numbered partner first.
            moveNext2 = GameObject.Find("Pos2");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;
        }

        // 9.
        if (tr == GameObject.Find("Pos9")) {
            // i. 8, 7 확인
            moveNext1 = GameObject.Find("Pos8");
            moveNext2 = GameObject.Find("Pos7");
            // Pos9 lies on 7-8-9, 3-6-9 and 9-13-18.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 6, 3 확인
            moveNext1 = GameObject.Find("Pos6");
            moveNext2 = GameObject.Find("Pos3");
            // The name test requires each item to match colorName, not each other. Items named
            // White and WHITE both pass for colorName "white", while two Black items both fail it.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // iii. 13, 18 확인
            moveNext1 = GameObject.Find("Pos13");
            // Pos13 and Pos18 complete 9-13-18. No partner repeats across Pos9's pairs, because
            // two lines through one point share only that point, and the same holds in every
            // branch.
            moveNext2 = GameObject.Find("Pos18");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;
        }

        // 10.
        if (tr == GameObject.Find("Pos10")) {
            // i. 1, 22 확인
            moveNext1 = GameObject.Find("Pos1");
            moveNext2 = GameObject.Find("Pos22");
            // Pos10 lies on two lines, 1-10-22 and 10-11-12.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 11, 12 
            moveNext1 = GameObject.Find("Pos11");
            // Pos11 and Pos12 complete 10-11-12. Pos10 has no third line, so this branch makes
            // four partner lookups instead of six.
            moveNext2 = GameObject.Find("Pos12");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;
        }

        // 11.
        if (tr == GameObject.Find("Pos11")) {
            // i. 19, 4 확인
            moveNext1 = GameObject.Find("Pos19");
            moveNext2 = GameObject.Find("Pos4");
            // Pos11 lies on two lines, 4-11-19 and 10-11-12.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 10, 12 확인
            moveNext1 = GameObject.Find("Pos10");
            // Under Pos10 this line reads 11, 12, and under Pos12 it reads 11, 10. Here the same
            // three points are checked as Pos10 and Pos12.
            moveNext2 = GameObject.Find("Pos12");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            // Reaching this return took eleven Find calls to match tr plus four for the partners,
            // fifteen in all.
            return canAtrio;

        }

        // 12.
        if (tr == GameObject.Find("Pos12")) {
            // i. 11, 10 확인
            moveNext1 = GameObject.Find("Pos11");
            moveNext2 = GameObject.Find("Pos10");
            // Pos12 lies on two lines, 10-11-12 and 7-12-16.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 7, 16
            moveNext1 = GameObject.Find("Pos7");
            // Pos7 and Pos16 close 7-12-16. Items named WHITE and white both pass when colorName
            // is White, because both sides are upper-cased before comparing.
            moveNext2 = GameObject.Find("Pos16");
            // ToUpper follows the current culture's casing rules, so for letters outside plain
            // ASCII the case-insensitive match depends on that culture.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;
        }

        // 13.
        if (tr == GameObject.Find("Pos13")) {
            // i. 14, 15
            moveNext1 = GameObject.Find("Pos14");
            moveNext2 = GameObject.Find("Pos15");
            // Pos13 lies on two lines, 13-14-15 and 9-13-18.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 9, 18 확인
            moveNext1 = GameObject.Find("Pos9");
            // Pos9 and Pos18 close 9-13-18. A result of [Pos14, Pos15, Pos9, Pos18] means that
            // both lines through Pos13 have their other two points holding colorName.
            moveNext2 = GameObject.Find("Pos18");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;
        }

        // 14.
        if (tr == GameObject.Find("Pos14")) {
            // i. 13, 15
            moveNext1 = GameObject.Find("Pos13");
            moveNext2 = GameObject.Find("Pos15");
            // Pos14 lies on two lines, 13-14-15 and 6-14-21.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 6, 21 확인
            moveNext1 = GameObject.Find("Pos6");
            // The result for Pos14 depends only on Pos13, Pos15, Pos6 and Pos21, so changing the
            // item at any other point cannot change it.
            moveNext2 = GameObject.Find("Pos21");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;
        }

        // 15.
        if (tr == GameObject.Find("Pos15")) {
            // 13 , 14

            // i.
            moveNext1 = GameObject.Find("Pos13");
            moveNext2 = GameObject.Find("Pos14");
            // Pos15 lies on two lines, 13-14-15 and 3-15-24.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 3 , 24 확인
            moveNext1 = GameObject.Find("Pos3");
            // Pos3 and Pos24 complete 3-15-24. Pos3's branch lists this line as 15, 24 and Pos24's
            // branch lists it as 15, 3.
            moveNext2 = GameObject.Find("Pos24");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            return canAtrio;
        }

        // 16.
        if (tr == GameObject.Find("Pos16")) {
            // i. 17, 18 확인
            moveNext1 = GameObject.Find("Pos17");
            moveNext2 = GameObject.Find("Pos18");
            // Pos16 lies on 16-17-18, 16-19-22 and 7-12-16.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 19, 22 확인
            moveNext1 = GameObject.Find("Pos19");
            // Pos19 and Pos22 form 16-19-22, another line whose three points each lie on three
            // lines. A single item change at Pos19 can alter the results for its six partners:
            // Pos16, Pos22, Pos20, Pos21, Pos4 and Pos11.
            moveNext2 = GameObject.Find("Pos22");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // iii. 7, 12
            moveNext1 = GameObject.Find("Pos7");
            // Pos7 and Pos12 close 7-12-16. A full match on all three lines here yields [Pos17,
            // Pos18, Pos19, Pos22, Pos7, Pos12].
            moveNext2 = GameObject.Find("Pos12");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;
        }

        // 17.
        if (tr == GameObject.Find("Pos17")) {
            // i. 20, 23
            moveNext1 = GameObject.Find("Pos20");
            // This branch checks 17-20-23 before 16-17-18, so a match on Pos20 and Pos23 comes
            // ahead of one on Pos16 and Pos18.
            moveNext2 = GameObject.Find("Pos23");
            // Pos17 lies on two lines, 17-20-23 and 16-17-18.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 16, 18
            moveNext1 = GameObject.Find("Pos16");
            // Pos16 and Pos18 close 16-17-18. With Pos20 holding colorName and Pos23 empty, only
            // this pair can be returned, giving [Pos16, Pos18].
            moveNext2 = GameObject.Find("Pos18");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;
        }

        // 18.
        if (tr == GameObject.Find("Pos18")) {
            // i. 16, 17
            moveNext1 = GameObject.Find("Pos16");
            moveNext2 = GameObject.Find("Pos17");
            // Pos18 lies on 16-17-18, 9-13-18 and 18-21-24.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 13, 9
            moveNext1 = GameObject.Find("Pos13");
            moveNext2 = GameObject.Find("Pos9");
            // If Pos13 is inactive, Find returns null and this check is skipped even when Pos9
            // holds colorName. An inactive point therefore drops its line from the results of all
            // three points on it.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // iii. 21, 24 확인
            moveNext1 = GameObject.Find("Pos21");
            // Pos21 and Pos24 close 18-21-24. Pos18's three pairs touch six distinct points, none
            // of them Pos18, and every branch likewise leaves tr out of its list.
            moveNext2 = GameObject.Find("Pos24");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;
        }

        // 19.
        if (tr == GameObject.Find("Pos19")) {
            // i. 16, 22
            moveNext1 = GameObject.Find("Pos16");
            moveNext2 = GameObject.Find("Pos22");
            // Pos19 lies on 16-19-22, 19-20-21 and 4-11-19.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            // ii. 20, 21 
            moveNext1 = GameObject.Find("Pos20");
            // Pos20 and Pos21 close 19-20-21. Suppose Pos16 and Pos22 hold Black and Pos20 and
            // Pos21 hold White: a call with "white" returns [Pos20, Pos21] and a call with "black"
            // returns [Pos16, Pos22].
            moveNext2 = GameObject.Find("Pos21");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            // iii. 4, 11
            moveNext1 = GameObject.Find("Pos4");
            moveNext2 = GameObject.Find("Pos11");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;
        }

        // 20.
        if (tr == GameObject.Find("Pos20")) {
            // i. 17, 23
            moveNext1 = GameObject.Find("Pos17");
            moveNext2 = GameObject.Find("Pos23");
            // Pos20 lies on two lines, 17-20-23 and 19-20-21.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            // ii. 21, 19
            moveNext1 = GameObject.Find("Pos21");
            // Pos21 and Pos19 close 19-20-21. Reading them with 21 before 19 puts Pos21 at the
            // even index of the pair.
            moveNext2 = GameObject.Find("Pos19");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            // Reaching this return took twenty Find calls to match tr plus four for the partners,
            // twenty-four in all.
            return canAtrio;
        }

        // 21.
        if(tr == GameObject.Find("Pos21")) {
            // i. 19 , 20
            moveNext1 = GameObject.Find("Pos19");
            moveNext2 = GameObject.Find("Pos20");
            // Pos21 lies on 19-20-21, 18-21-24 and 6-14-21.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 18, 24
            moveNext1 = GameObject.Find("Pos18");
            // Pos18 and Pos24 close 18-21-24. With every partner of Pos21 holding colorName, the
            // list is [Pos19, Pos20, Pos18, Pos24, Pos14, Pos6].
            moveNext2 = GameObject.Find("Pos24");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // iii. 14, 6
            moveNext1 = GameObject.Find("Pos14");
            moveNext2 = GameObject.Find("Pos6");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;
        }

        // 22.
        if (tr == GameObject.Find("Pos22")) {
            // i. 19 , 16
            moveNext1 = GameObject.Find("Pos19");
            moveNext2 = GameObject.Find("Pos16");
            // Pos22 lies on 16-19-22, 1-10-22 and 22-23-24.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 10, 1
            moveNext1 = GameObject.Find("Pos10");
            // Pos10 and Pos1 close 1-10-22, read from this end as 10 then 1.
            moveNext2 = GameObject.Find("Pos1");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            // iii. 23, 24
            moveNext1 = GameObject.Find("Pos23");
            // Pos23 and Pos24 close 22-23-24. Pos23's branch has this line as 22, 24 and Pos24's
            // has it as 22, 23.
            moveNext2 = GameObject.Find("Pos24");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;
        }

        // 23 24.
        if (tr == GameObject.Find("Pos23")) {
            // i. 22 , 24
            moveNext1 = GameObject.Find("Pos22");
            moveNext2 = GameObject.Find("Pos24");
            // Pos23 lies on two lines, 22-23-24 and 17-20-23.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 17, 20
            moveNext1 = GameObject.Find("Pos17");
            // Pos17 and Pos20 close 17-20-23. Pos23 has no third line, so the most this branch
            // returns is [Pos22, Pos24, Pos17, Pos20].
            moveNext2 = GameObject.Find("Pos20");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;
        }
        // Branches are tried from Pos1 upward, and each comparison is a fresh scene lookup.
        // Reaching Pos24 costs 24 Find calls to match tr plus 6 for its three pairs, 30 in all.
        if (tr == GameObject.Find("Pos24")) {
            // i. 22 23
            moveNext1 = GameObject.Find("Pos22");
            moveNext2 = GameObject.Find("Pos23");
            // Pos24 lies on 22-23-24, 18-21-24 and 3-15-24.
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // ii. 18, 21 확인
            moveNext1 = GameObject.Find("Pos18");
            // Pos18 and Pos21 close 18-21-24. The order of the three checks here, 22-23-24, then
            // 18-21-24, then 3-15-24, fixes the order of pairs in the list.
            moveNext2 = GameObject.Find("Pos21");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }

            // iii. 15 ,3
            moveNext1 = GameObject.Find("Pos15");
            // Pos15 and Pos3 close 3-15-24, read from this end as 15 then 3. A full match gives
            // [Pos22, Pos23, Pos18, Pos21, Pos15, Pos3].
            moveNext2 = GameObject.Find("Pos3");
            if (moveNext1 != null && moveNext2 != null && moveNext1.GetComponent<Plane>() != null && moveNext2.GetComponent<Plane>() != null &&
                moveNext1.GetComponent<Plane>().item && moveNext2.GetComponent<Plane>().item && moveNext1.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper() && moveNext2.GetComponent<Plane>().item.name.ToUpper() == colorName.ToUpper()) {
                canAtrio.Add(moveNext1);
                canAtrio.Add(moveNext2);
            }
            return canAtrio;
        }

        // Reached only when tr equals none of Pos1 to Pos24. This includes a null tr while all of
        // them exist. The list is then empty.
        return canAtrio;
    }
}
