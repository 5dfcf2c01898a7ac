/*
 * Runs two scripts on the frame loop: the start scene's loader, which must move on to the account
 * scene and leave no loader behind, and the screen fit, which resizes both cameras.
 */
using UnityEngine;
using Xunit;

// Scripts of src/ run by the engine stand-in's frame loop, as the Unity player runs them.
public class ScriptTests
{
	public ScriptTests()
	{
		// Each test gets a new instance, so the loop's scenes and objects are cleared before every
		// test.
		EngineLoop.Reset();
	}

	[Fact]
	public void StartSceneLoadsTheAccountScene()
	{
		bool built = false;
		EngineLoop.RegisterScene("Start", () => new GameObject().AddComponent<Loading_Game>());
		EngineLoop.RegisterScene("Selsaren", () => built = true);
		Application.LoadLevel(0);
		EngineLoop.Run(2);
		Assert.True(built);
		Assert.Equal("Selsaren", Application.loadedLevelName);
		Assert.Null(Object.FindObjectOfType(typeof(Loading_Game)));
	}

	[Fact]
	public void ScreenFitScalesTheCamerasToTheScreen()
	{
		UIComponentMoveManager fit = null;
		EngineLoop.Build(() =>
		{
			fit = new GameObject().AddComponent<UIComponentMoveManager>();
			fit._camera = new GameObject().AddComponent<Camera>();
			fit._TipCamera = new GameObject().AddComponent<Camera>();
			fit.w = 960;
			fit.h = 640;
		});
		Screen.width = 1280;
		Screen.height = 720;
		try
		{
			EngineLoop.Step();
		}
		finally
		{
			Screen.width = 960;
			Screen.height = 640;
		}
		// Worked number: 640 / 720 − 0.005 ≈ 0.8839, checked to four places.
		Assert.Equal(640f / 720f - 0.005f, fit._camera.orthographicSize, 4);
		Assert.Equal(fit._camera.orthographicSize, fit._TipCamera.orthographicSize);
		Assert.Equal(1.5f, fit._TipCamera.aspect);
	}
}
