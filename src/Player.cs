/*
 * Stores one player's name, rank, last and highest level, high score and a best score per level.
 * Per-level scores are kept as [level, score] pairs, with level n at index n-1. getLevelScore
 * reads a pair by that index, and setLevelScore writes one, keeping only higher scores. All other
 * members get or set a single field.
 */
using System.Collections.Generic;

public class Player
{
    public Player()
    {
        this.name = "Player2";
        this.rank = 2;
        this.lastLevel = 1;
        this.highLevel = this.lastLevel;
        this.highScore = 0;
        this.levelSCores = new List<List<int>>();
        this.levelSCores.Add(new List<int> { this.highLevel, this.highScore });
    }
    public Player(string nom)
    {
        this.name = nom;
        this.rank = 2;
        this.lastLevel = 1;
        this.highLevel = this.lastLevel;
        this.highScore = 0;
        this.levelSCores = new List<List<int>>();
        this.levelSCores.Add(new List<int> { this.lastLevel, this.highScore });
    }
    /// <summary>
    /// highLevel and highScore still hold their default 0 here, so both checks take any positive
    /// levl and score. For levl 3 and score 80, the list becomes [1,0], [2,0], [3,80].
    /// </summary>
    public Player(string nom, int levl, int score)
    {
        this.name = nom;
        this.rank = 2;
        this.lastLevel = levl;
        if (this.highLevel < levl) this.highLevel = levl;
        if (this.highScore < score) this.highScore = score;
        this.levelSCores = new List<List<int>>();
        // Level n sits at index n-1, so each level below the given one starts with a score of 0.
        for (int l = 1; l < this.highLevel; l++) this.levelSCores.Add(new List<int> { l, 0 });
        this.levelSCores.Add(new List<int> { this.highLevel, this.highScore });
    }
    public string getName()
    {
        return this.name;
    }
    public int getRank()
    {
        return this.rank;
    }
    public int getLastLevel()
    {
        return this.lastLevel;
    }
    public int getHighLevel()
    {
        return this.highLevel;
    }
    public int getHighScore()
    {
        return this.highScore;
    }
    public List<List<int>> getAllLevelScores()
    {
        return this.levelSCores;
    }
    /// <summary>
    /// Reads the second item of the pair at index level-1. It returns 0 when the list is null,
    /// empty or shorter than level. With pairs [1,50], [2,30], level 2 gives 30 and level 3 gives
    /// 0.
    /// </summary>
    public int getLevelScore(int level)
    {
        if (this.levelSCores == null || this.levelSCores.Count == 0)
        {
            return 0;
        }
        int scr = 0;
        if (this.levelSCores.Count >= level)
        {
            List<int> levlScore = this.levelSCores.ToArray()[level - 1];
            scr = levlScore.ToArray()[1];
        }
        return scr;
    }
    public void setName(string nom)
    {
        this.name = nom;
    }
    public void setRank(int rang)
    {
        this.rank = rang;
    }
    public void setLastLevel(int ll)
    {
        this.lastLevel = ll;
    }
    public void setHighLevel(int hl)
    {
        this.highLevel = hl;
    }
    public void setHighScore(int hs)
    {
        this.highScore = hs;
    }
    public void setAllLevelScores(List<List<int>> lstS)
    {
        this.levelSCores = lstS;
    }
    /// <summary>
    /// A null or empty list restarts with this one pair, and a level past the list's length is
    /// appended at the end. Otherwise the pair at index level-1 is replaced only by a higher
    /// result: for [2,30], 40 stores [2,40] and 20 changes nothing.
    /// </summary>
    public void setLevelScore(int level, int result)
    {
        if (this.levelSCores == null || this.levelSCores.Count == 0)
        {
            this.levelSCores = new List<List<int>>();
            this.levelSCores.Add(new List<int> { level, result });
        }
        else if (this.levelSCores.Count < level)
        {
            this.levelSCores.Add(new List<int> { level, result });
        }
        else
        {
            List<int> levlScore = this.levelSCores.ToArray()[level - 1];
            if (levlScore.ToArray()[1] < result)
            {
                // Removing this same pair and inserting at level-1 puts the new pair back in the
                // old slot.
                this.levelSCores.Remove(levlScore);
                this.levelSCores.Insert(level - 1, new List<int> { level, result });
            }
        }
    }
    private string name;
    private int rank;
    private int lastLevel;
    private int highLevel;
    private int highScore;
    private List<List<int>> levelSCores;

}
