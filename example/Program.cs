// Example host: does the control processor's part for the module. Each line read, "NAME VALUE",
// sets that input by its join number; each output change is printed as "NAME = value".
using System;
using System.Collections.Generic;
using System.Threading;
using Crestron.SimplSharp;
using UserModule_WMF51_S_;

var module = new UserModuleClass_WMF51_S_("WMF51", "1", CrestronStringEncoding.eEncodingASCII);
module.LogosSplusInitialize();

var analogInputs = new Dictionary<string, uint> { ["VOL"] = 2, ["OUTPUT_WINDOW"] = 3, ["WINDOW_INPUT"] = 4, ["AUDIO_SOURCE"] = 5, ["STANDBY_DELAY"] = 6 };
var stringInputs = new Dictionary<string, uint> { ["FROM_DEVICE$"] = 0, ["FROM_DEVICE_BUF$"] = 1 };
string[] stringOutputs = { "TO_DEVICE$", "FW", "DEVICE_NAME" };
string[] digitalOutputs = { "POWERON", "POWEROFF" };
// The analog outputs take joins 3 to 11.
string[] analogOutputs = { "VOL_FB", "OUT_SOURCE_FB", "AUDIO_OUT_MODE_FB", "AUDIO_SOURCE_FB", "STANDBY_DELAY_FB",
    "WINDOW_INPUT_FB[1]", "WINDOW_INPUT_FB[2]", "WINDOW_INPUT_FB[3]", "WINDOW_INPUT_FB[4]" };

foreach (var (join, output) in module.m_StringOutputList)
    output.Changed += value => Console.WriteLine($"{stringOutputs[join]} = {value.Replace("\r", "\\r").Replace("\n", "\\n")}");
foreach (var (join, output) in module.m_AnalogOutputList)
    output.Changed += value => Console.WriteLine($"{analogOutputs[join - 3]} = {value}");
foreach (var (join, output) in module.m_DigitalOutputList)
    output.Changed += value => Console.WriteLine($"{digitalOutputs[join]} = {value}");

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] parts = line.Split(' ', 2);
    string name = parts[0], value = parts.Length > 1 ? parts[1] : "";
    if (stringInputs.TryGetValue(name, out uint text))
        module.m_StringInputList[text].SetValue(value.Replace("\\r", "\r").Replace("\\n", "\n"));
    else if (!analogInputs.TryGetValue(name, out uint analog))
        Console.WriteLine($"unknown input: {name}");
    else if (!ushort.TryParse(value, out ushort number))
        Console.WriteLine($"{name} takes a number from 0 to 65535, not '{value}'");
    else
        module.m_AnalogInputList[analog].SetValue(number);
}

// Lets pending waits and pulses run before the host stops.
Thread.Sleep(300);
