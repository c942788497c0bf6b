/*
 * Covers the iOS share sheet, multiplayer spheres, package byte layout, the iAd buttons and the
 * polygon-collider finder. The share test runs the built example as a separate process and matches
 * its standard output. The other tests drive the game in-process.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SampleTests : GameTest {
  /// <summary>
  /// The smallest BasePackage subclass, so the base writer methods can be tested on their own.
  /// </summary>
  class Written : BasePackage {
    public override int getId() { return 2; }
  }

  [Fact]
  public void ShareOnTheIosDeathScreenHandsTheLineAndLinkToTheShareSheet() {
    string dir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
    var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(dir, "Example.dll") + "\" Level1 ios") {
      RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = dir };
    using (Process example = Process.Start(start)) {
      // Plays 320 frames in Level1 on iOS, clicks the share button on the death screen, then
      // quits.
      example.StandardInput.Write("frames 320\nclick 512 307\nquit\n");
      example.StandardInput.Close();
      // Output is read to the end before WaitForExit, so the example can't block on a full output
      // pipe.
      string output = example.StandardOutput.ReadToEnd();
      example.WaitForExit();
      Assert.Matches("Share sheet: .*\\d+m.* http://share.example/story", output);
    }
  }

  [Fact]
  public void MultiplayerClickMakesAGreenSphereAndSendsItAPeerMakesARedOneAndDisconnectEnds() {
    Start("Multiplayer");
    Run("click 612 484", "peer 1.5 -2");
    GameObject green = Find("GreenSphere"), red = Find("RedSphere");
    Vector3 at = green.transform.position;
    // Compared as a formatted string so that float noise below two decimals doesn't matter.
    Assert.Equal("(1.30, 1.30, 1.00)", at.ToString());
    Assert.Equal(Color.green, green.renderer.material.color);
    // Exactly one packet must have been sent, byte for byte a create package built from the green
    // sphere's x and y.
    Assert.Equal(new ObjectCreatePackage(at.x, at.y).getBytes(), GameCenterMultiplayer.instance.sent.Single());
    Assert.Equal(new Vector3(1.5f, -2, 1), red.transform.position);
    Assert.Equal(Color.red, red.renderer.material.color);
    Run("click 100 730");
    Assert.False(GameCenterMultiplayer.instance.connected);
  }

  [Fact]
  public void PackagesWriteIntsFloatsAndStringsThatReadBackInOrder() {
    var bytes = new ByteByffer(new ObjectCreatePackage(2.5f, -1f).getBytes());
    Assert.Equal(2.5f, bytes.readFloat());
    // The two floats must read back in the order they were written.
    Assert.Equal(-1f, bytes.readFloat());
    var package = new Written();
    package.initWriter();
    package.writeInt(7);
    package.writeString("hi");
    var reader = new BinaryReader(new MemoryStream(package.getBytes()));
    Assert.Equal(7, reader.ReadInt32());
    // ReadString expects BinaryWriter's length prefix, so the package writer must use that string
    // layout.
    Assert.Equal("hi", reader.ReadString());
  }

  [Fact]
  public void IAdButtonsShowTheBannerTopOrBottomShowAndHideItAndLogItsEvents() {
    Start("iAd");
    // The stub reports fail_to_receive_ad for every banner it shows, so this click must log the
    // error line.
    Assert.Contains("Error loading", Output("click 700 733"));
    Assert.Equal(new Rect(0, 0, 1024, 77), iAdBannerController.instance.banner);
    Run("click 700 673");
    // The bottom banner is 48 high at y 720, so its lower edge sits at 768.
    Assert.Equal(new Rect(0, 720, 1024, 48), iAdBannerController.instance.banner);
    Run("click 700 553");
    Assert.False(iAdBannerController.instance.visible);
    Run("click 700 613");
    Assert.True(iAdBannerController.instance.visible);
  }

  [Fact]
  public void FindPolyCollidersLogsTheObjectsWithAPolygonCollider() {
    Start("Level1");
    // Expects the polygon-collider object's name at the start of a logged line.
    Assert.Contains("\nHill", Output("send PolyFinder Update"));
  }
}
