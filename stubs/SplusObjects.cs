// Stand-in for the control processor's SIMPL+ runtime, written from the module's calls:
// the module's base class, its signals, strings and waits. The host (the tests, the example)
// finds each signal in the registries by its join number, sets inputs with SetValue and
// watches each output's Changed event.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Amib.Threading;
using Crestron.SimplSharp;

namespace Crestron.Logos.SplusObjects
{
    public abstract class SplusObject
    {
        public readonly Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        public readonly Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        public readonly Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        public readonly Dictionary<uint, StringInput> m_StringInputList = new Dictionary<uint, StringInput>();
        public readonly Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        internal readonly HashSet<string> pendingWaits = new HashSet<string>();
        readonly object running = new object();

        protected SplusObject(string instanceName, string referenceId, CrestronStringEncoding encoding) { }

        public SplusStructureBase NVRAM { get; set; }

        public abstract void LogosSplusInitialize();
        public abstract void LogosSimplSharpInitialize();

        protected void MakeString(StringOutput output, string format, params object[] args)
        {
            output.UpdateValue(string.Format(format, args));
        }

        /// <summary>Runs the callback once the ticks (10 ms each) have passed, unless a wait of that
        /// name is still pending.</summary>
        protected void CreateWait(string name, int ticks, WaitFunction callback)
        {
            lock (pendingWaits)
                if (!pendingWaits.Add(name))
                    return;
            Wait wait = new Wait(name, this);
            Scheduler.After(ticks * 10, () => callback(wait));
        }

        // One handler or wait callback runs at a time: each enters here and leaves in ObjectFinallyHandler.
        protected SplusExecutionContext SplusThreadStartCode(SignalEventArgs args) { Monitor.Enter(running); return new SplusExecutionContext(); }
        protected SplusExecutionContext SplusThreadStartCode(Wait wait) { Monitor.Enter(running); return new SplusExecutionContext(); }
        protected void ObjectFinallyHandler() { Monitor.Exit(running); }
        protected void ObjectFinallyHandler(SignalEventArgs args) { Monitor.Exit(running); }

        protected void ObjectCatchHandler(Exception e) { Console.Error.WriteLine(e); }
    }

    public class SplusExecutionContext
    {
        public int SourceCodeLine { get; set; }
    }

    public delegate void WaitFunction(object stateInfo);

    public class Wait
    {
        readonly string name;
        readonly SplusObject owner;

        public Wait(string name, SplusObject owner) { this.name = name; this.owner = owner; }

        public void RemoveFromList()
        {
            lock (owner.pendingWaits)
                owner.pendingWaits.Remove(name);
        }
    }

    public class SignalEventArgs : EventArgs { }

    public class InputChangeHandlerWrapper
    {
        readonly Func<object, object> handler;

        // The module always passes true; every handler runs on the thread that set the input.
        public InputChangeHandlerWrapper(Func<object, object> handler, bool option) { this.handler = handler; }

        public void Invoke(SignalEventArgs args) { handler(args); }
    }

    /// <summary>A text that keeps at most its maximum length.</summary>
    public class CrestronString
    {
        readonly int maxLength;
        string value = "";

        public CrestronString(CrestronStringEncoding encoding, int maxLength, SplusObject owner) { this.maxLength = maxLength; }

        public void UpdateValue(string text) { value = text.Length > maxLength ? text.Substring(0, maxLength) : text; }
        public void UpdateValue(CrestronString text) { UpdateValue(text.value); }

        public override string ToString() { return value; }
    }

    public class StringInput : CrestronString
    {
        public readonly List<InputChangeHandlerWrapper> OnSerialChange = new List<InputChangeHandlerWrapper>();

        public StringInput(uint join, int maxLength, SplusObject owner) : base(CrestronStringEncoding.eEncodingASCII, maxLength, owner) { }

        public void SetValue(string text)
        {
            UpdateValue(text);
            foreach (InputChangeHandlerWrapper handler in OnSerialChange)
                handler.Invoke(new SignalEventArgs());
        }
    }

    public class AnalogInput
    {
        public readonly List<InputChangeHandlerWrapper> OnAnalogChange = new List<InputChangeHandlerWrapper>();

        public AnalogInput(uint join, SplusObject owner) { }

        public ushort UshortValue { get; private set; }

        public void SetValue(ushort value)
        {
            UshortValue = value;
            foreach (InputChangeHandlerWrapper handler in OnAnalogChange)
                handler.Invoke(new SignalEventArgs());
        }
    }

    /// <summary>An output: the host sees every value written to it, in order.</summary>
    public abstract class Output<T>
    {
        T value;

        public event Action<T> Changed;

        public T Value
        {
            get { return value; }
            set { this.value = value; Changed?.Invoke(value); }
        }
    }

    public class DigitalOutput : Output<ushort>
    {
        public DigitalOutput(uint join, SplusObject owner) { }
    }

    public class AnalogOutput : Output<ushort>
    {
        public AnalogOutput(uint join, SplusObject owner) { }
    }

    public class StringOutput : Output<string>
    {
        public StringOutput(uint join, SplusObject owner) { }

        public void UpdateValue(string text) { Value = text; }
        public void UpdateValue(CrestronString text) { Value = text.ToString(); }
    }

    /// <summary>A fixed array of signals, indexed from 1.</summary>
    public class InOutArray<T>
    {
        readonly T[] items;

        public InOutArray(int size, SplusObject owner) { items = new T[size]; }

        public T this[long index]
        {
            get { return items[index - 1]; }
            set { items[index - 1] = value; }
        }
    }

    public class SocketInfo
    {
        public SocketInfo(int count, SplusObject owner) { }

        public string ResolveHostName(string hostName) { return Dns.GetHostAddresses(hostName)[0].ToString(); }
    }

    public static class InitialParametersClass
    {
        public static Func<string, string> ResolveHostName;
    }

    public class SplusStructureBase
    {
        public SplusStructureBase(SplusObject owner) { }

        // The module's NVRAM structure declares no members, so there is nothing to list.
        public void PopulateCustomAttributeList(bool inherit) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int size, bool first, bool second) { }
    }
}
