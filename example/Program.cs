// A short tour of the library: logging, reading an XML table and spinning the prize wheel.
using System;
using System.Collections.Generic;
using LanbeRa;

Log.SetLogType(Log.LogType.Info);
Log.Info("Example started");
Log.Warning("{0} is a warning", "This");
Console.WriteLine("Log written to " + UnityEngine.Application.persistentDataPath + "/ZPDebug.txt");

string xml = "<prizes>"
    + "<prize id=\"1\" name=\"Coins\" weight=\"0.5\" />"
    + "<prize id=\"2\" name=\"Gems\" weight=\"0.3\" />"
    + "<prize id=\"3\" name=\"Key\" weight=\"0.2\" />"
    + "</prizes>";
Dictionary<int, Prize> prizes = new Dictionary<int, Prize>();
XmlReader.ReadXmlData(xml, "id", prizes);
foreach (Prize prize in prizes.Values)
    Console.WriteLine("Prize " + prize.id + ": " + prize.name + ", weight " + prize.weight);

// 3 turns clockwise onto the second prize.
BigWheelAngle wheel = new BigWheelAngle(3, prizes.Count, 1, 0, true);
for (float t = 0; ; t += 0.25f)
{
    Console.WriteLine("t = " + t + " s: " + wheel.GetAngleAtTime(t) + " degrees");
    if (wheel.IsTurnOver(t))
        break;
}

public class Prize
{
    public int id;
    public string name;
    public float weight;
}
