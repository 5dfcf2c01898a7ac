using UnityEngine;
using Xunit;

// The state machine of src/ActorOne*.cs, src/ActorTwo*.cs, src/MessageManager.cs on the frame loop.
public class StateMachineTests
{
	[Fact]
	public void ActorOneGoesToActorTwoAndComesBackWhenAnswered()
	{
		EngineLoop.Reset();
		ActorOne one = null;
		EngineLoop.Build(() =>
		{
			new GameObject().AddComponent<MessageManager>();
			GameObject two = new GameObject();
			two.transform.position = new Vector3(10f, 0f, 0f);
			two.AddComponent<ActorTwo>();
			one = new GameObject().AddComponent<ActorOne>();
			one.TwoTransform = two.transform;
		});
		EngineLoop.Run(30);
		Assert.False(one.isBackToPosition);
		float outward = one.transform.position.x;
		Assert.True(outward > 0f);
		// ActorOne tells ActorTwo after 5 s; ActorTwo's StateTwo answers 1 s later.
		Assert.True(EngineLoop.RunUntil(() => one.isBackToPosition, 300));
		Assert.True(Time.time >= 6f);
		float farthest = one.transform.position.x;
		EngineLoop.Run(30);
		Assert.True(one.transform.position.x < farthest);
		Assert.True(farthest > outward);
	}
}
