using Xunit;

// The game and the host stand-in keep static state (scene, PlayerPrefs, singletons): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
