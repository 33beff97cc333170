/// <summary>
/// A serializable name and points pair. All comparisons look only at points. The two shorter
/// constructors default the name to "player".
/// </summary>
[System.Serializable]
public class ScorePair
{
    private int points;
    private string name;

    public ScorePair(string n, int p) 
    {
        name = n;
        points = p;
    }

    public ScorePair(int p) 
    {
        points = p;
        name = "player";
    }

    public ScorePair() 
    {
        points = 0;  
        name = "player";
    }

    public int getScore() 
	{
        return points;
    }

    public string getName() 
	{
        return name;
    }

    /// <summary>
    /// Names are ignored, so two different players with equal points compare as 0.
    /// </summary>
    private int Compare(ScorePair other) 
	{
        if (getScore() > other.getScore()) 
		{
            return 1;
        }

        if (getScore() < other.getScore()) 
		{
            return -1;
        }
		
        return 0;
    }

    /// <summary>
    /// True only for strictly more points, which is the rule Ranking uses to place a new entry.
    /// </summary>
    public bool isBiggerThan(ScorePair other) 
	{
        if (Compare(other) == 1) {
            return true;
        }

        return false;
    }

    public bool isSmallerThan(ScorePair other) 
	{
        if (Compare(other) == -1) {
            return true;
        }

        return false;
    }

    public bool isEqualTo(ScorePair other) 
	{
        if (Compare(other) == 0) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Produces, for example, "Name : player Score : 12".
    /// </summary>
    public override string ToString() 
	{
        return "Name : " + name + " Score : " + points;
    }
}
