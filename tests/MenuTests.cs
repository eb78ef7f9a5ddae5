using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
    [Fact]
    public void MainMenuStartLoadsTheNextSceneAndQuitQuits()
    {
        GameObject canvas = Obj("Canvas");
        MainMenu menu = Add<MainMenu>(canvas, m => m.click = Sound(canvas));
        Button start = Add<Button>(Obj("Start", parent: canvas)), quit = Add<Button>(Obj("Quit", parent: canvas));
        start.onClick.AddListener(menu.StartGame);
        quit.onClick.AddListener(menu.QuitGame);
        int quits = 0;
        System.Action onQuit = () => quits++;
        Application.quitting += onQuit;
        quit.onClick.Invoke();
        Application.quitting -= onQuit;
        Assert.Equal(1, quits);

        start.onClick.Invoke();
        Assert.True(menu.click.isPlaying);
        EngineLoop.Run(1);
        Assert.Equal(new[] { 1 }, loaded);
        Assert.Null(GameObject.Find("Canvas"));
    }
}
