namespace VirtualSix
{
    /// <summary>
    /// A cell position on a patch grid: X is the column, Y is the row. Two positions are equal
    /// when both their columns and their rows are.
    /// </summary>
    public class Position
    {
        #region #CONSTRUCTORS
        public Position(int x, int y)
        {
            X = x;
            Y = y;
        }
        #endregion
        #region MEMBERS
        public int X { get; private set; }
        public int Y { get; private set; }
        #endregion
        #region METHODS
        public override bool Equals(object obj)
        {
            Position p2 = obj as Position;
            if (p2 == null) return false;

            return X == p2.X && Y == p2.Y;
        }

        public override int GetHashCode()
        {
            return X * 31 + Y;
        }
        #endregion
    }
}
