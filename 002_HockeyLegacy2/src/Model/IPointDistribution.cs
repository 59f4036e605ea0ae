/*
 * Declares one parameterless Calculate step, run for its side effects.
 */
namespace Hockey_Legacy_2.Model
{
    public interface IPointDistribution
    {
        void Calculate();
    }
}
