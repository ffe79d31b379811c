using VirtualSix;
using Xunit;

namespace VirtualSix.Tests
{
    public class PositionTests
    {
        [Fact]
        public void Positions_AreEqualOnlyWhenBothColumnAndRowAre()
        {
            Assert.Equal(new Position(2, 5), new Position(2, 5));
            Assert.Equal(new Position(2, 5).GetHashCode(), new Position(2, 5).GetHashCode());
            Assert.NotEqual(new Position(2, 5), new Position(3, 5));
            Assert.NotEqual(new Position(2, 5), new Position(2, 6));
            Assert.NotEqual(new Position(2, 5), new Position(5, 2));
        }

        [Fact]
        public void Position_IsNotEqualToNullOrToAnotherType()
        {
            Position p = new Position(0, 0);

            Assert.False(p.Equals(null));
            Assert.False(p.Equals("0,0"));
        }
    }
}
