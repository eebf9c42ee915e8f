/*
 * One score-table entry: a name and two integer scores.
 */
namespace Dont_Give_Me_Cooties
{
    public class score
    {
        public string Name;
        public int Score1;
        public int Score2;
    }
}
