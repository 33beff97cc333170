/// <summary>
/// A descending top-ten list of ScorePair. The default constructor fills it with a fixed
/// placeholder name and 0 points. updateRanking inserts a qualifying score and returns a new
/// Ranking built from the result.
/// </summary>
[System.Serializable]
public class Ranking {
    private ScorePair[] ranking = new ScorePair[10];

    public Ranking() 
    {
        for (int i = 0; i < 10; i++) {
            ranking[i] = new ScorePair("Leeroy", 0);
        }
    }

    public Ranking(ScorePair[] sp) 
    {
        // Any array whose length is not 10 leaves every slot null.
        if (sp.Length == 10) 
        {
            for (int i = 0; i < 10; i++) {
                ranking[i] = sp[i];
            }
        }
    }

	/// <summary>
	/// Ranks are 1-based: 1 is the top score, and 10 maps to slot 9.
	/// </summary>
	public ScorePair getRank (int index) 
    {
		return ranking[index - 1];
	}

	public Ranking updateRanking(ScorePair ns) 
    {
		// The score must beat the tenth entry strictly, so a tie with last place is rejected.
		if (ns.getScore() > ranking[9].getScore()) 
		{
            for (int i = 0; i < 10; i++) 
            {
                // The comparison is strictly greater, so a new score goes below existing equal
                // scores. For example, inserting 70 into 100, 80, 60 lands in slot 2, and 60 moves
                // down.
                if (ns.isBiggerThan(ranking[i])) 
                {
                    // Shifting from the bottom up overwrites the old tenth entry, which drops out.
                    for (int j = 9; j > i; j--) 
                    {
                        ranking[j] = ranking[j-1];
                    }

                    ranking[i] = ns;
					// This object's own array has already been changed in place. The returned
					// Ranking copies those references into a fresh array.
					return new Ranking(ranking);
				}
			}
		} 
        else 
        {
            UnityEngine.Debug.Log("Not a HighScore");
		}

		return new Ranking(ranking);
	}
}
