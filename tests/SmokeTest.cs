using UnityEngine;
using Xunit;

public class SmokeTest
{
    [Fact]
    public void JoystickDragRight()
    {
        World.New();
        var area = World.Make<GUITexture>("Area");
        var finger = World.Make<GUITexture>("Finger");
        area.transform.localScale = new Vector3(0.2f, 0.2f, 1);
        var stick = World.Make<JoystickCircle>("Left", j => { j.guiThumbArea = area; j.guiThumbFinger = finger; });
        Host.Touch(0, new Vector2(200, 300)); World.Frames();
        Host.Touch(0, new Vector2(250, 300)); World.Frames();
        Assert.Equal(Mathf.PI / 2, stick.outputAngleRad, 3);
        Assert.Equal(1f, stick.outputXY.x, 3);
        Assert.True(stick.outputForce > 0.4f && stick.outputForce < 0.6f, stick.outputForce.ToString());
        Host.Release(0); World.Frames(2);
        Assert.Equal(0f, stick.outputForce);
    }
}
