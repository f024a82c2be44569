/*
 * TSingleton<T>.Instance is expected to build its object on first read and keep it. TSingletonX<T>
 * stays null until CreateSingleton, ignores a repeated create and empties on DestroySingleton.
 */
using LanbeRa;
using Xunit;

public class SingletonTests
{
    /// <summary>
    /// Separate types keep each test's static state apart.
    /// </summary>
    private class Lasting
    {
    }

    private class Dropped
    {
    }

    [Fact]
    public void InstanceIsMadeOnceAndKept()
    {
        Lasting first = TSingleton<Lasting>.Instance;
        Assert.NotNull(first);
        Assert.Same(first, TSingleton<Lasting>.Instance);
    }

    [Fact]
    public void CreateKeepsTheInstanceUntilDestroyed()
    {
        Assert.Null(TSingletonX<Dropped>.Intance);
        TSingletonX<Dropped>.CreateSingleton();
        Dropped first = TSingletonX<Dropped>.Intance;
        TSingletonX<Dropped>.CreateSingleton();
        Assert.Same(first, TSingletonX<Dropped>.Intance);
        TSingletonX<Dropped>.DestroySingleton();
        Assert.Null(TSingletonX<Dropped>.Intance);
    }
}
