using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {

	static void Frames(int n) {
		for (int i = 0; i < n; i++)
			Engine.Frame(0.02f);
	}

	[Fact]
	public void J15_BulletIsGoneTwoSecondsAfterItsFirstFrame() {
		Engine.NewLevel();
		new GameObject("Bullet").AddComponent<BulletDestroyer>();
		Frames(100);
		Assert.NotNull(GameObject.Find("Bullet"));
		Frames(2);
		Assert.Null(GameObject.Find("Bullet"));
	}
}
