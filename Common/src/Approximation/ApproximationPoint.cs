/*
 * Holds one sample for the trend fit: X and Y as doubles plus a Date that the two-argument
 * constructor leaves at 0. All three are settable, and ApproximationTrend rewrites X in place.
 */
namespace Common.Approximation
{
    public class ApproximationPoint
    {
        double x;
        double y;


        double date;

        public ApproximationPoint(double x, double y)
        {
            this.x = x;
            this.y = y;

        }

        public ApproximationPoint(double x, double y, double dateTime)
        {
            this.x = x;
            this.y = y;
            this.date = dateTime;
        }

        public double X
        {
            get { return x; }
            set { x = value; }
        }

        public double Y
        {
            get { return y; }
            set { y = value; }
        }


        public double Date
        {
            get { return date; }
            set { date = value; }
        }
    }
}
