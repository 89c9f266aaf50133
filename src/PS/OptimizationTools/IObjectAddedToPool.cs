namespace PS.OptimizationTools
{
    /// <summary>
    /// Components that reset themselves when their object goes back into a pool.
    /// </summary>
    public interface IObjectAddedToPool
    {
        void onAddedObjectToPool();
    }
}
