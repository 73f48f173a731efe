/*
 * Saves a 4 x 2 two-frame sheet as a PNG, then shows sprite collision and distance, steps a frame
 * animation and measures a text label.
 */
using System;
using System.IO;
using Evvedex;

// A 4 x 2 sheet of two frames: red on the left, blue on the right.
int red = BitConverter.ToInt32(new byte[] { 255, 0, 0, 255 });
int blue = BitConverter.ToInt32(new byte[] { 0, 0, 255, 255 });
var sheet = new AgkImage(4, 2, new[] { red, red, blue, blue, red, red, blue, blue });
string file = Path.Combine(Path.GetTempPath(), "evvedex-sheet.png");
sheet.Save(file);
Console.WriteLine($"saved {sheet.Width} x {sheet.Height} image to {file}");

var player = new AgkSprite(sheet) { Position = new AGKVector2(10, 10) };
var enemy = new AgkSprite(sheet) { Position = new AGKVector2(20, 10) };
// The sprites take the sheet's 4-unit width, so at X 10 and 20 the gap is 20 − 14 = 6; at X 12
// they overlap and the distance is 0.
Console.WriteLine($"collide: {player.GetCollision(enemy)}, distance: {player.GetDistance(enemy)}");
enemy.X = 12;
Console.WriteLine($"collide: {player.GetCollision(enemy)}, distance: {player.GetDistance(enemy)}");

player.SetAnimation(2, 2, 2);
player.Play(10);
for (int update = 0; update < 3; update++)
{
    player.Update(0.1f);
    Console.WriteLine($"frame after update {update + 1}: {player.Frame} of {player.FrameCount}");
}

var label = new AgkText("Score: 100", 16);
Console.WriteLine($"label width: {label.TotalWidth}");
