/*
 * Initializes a serialized DevConsole in Awake when _IsValid holds, and passes the Displayed
 * event, Visible and AppendText straight through to it, so other code reaches the console through
 * this component.
 */
using System;
using UnityEngine;

public class DevConsoleHolder : TPSingleton<DevConsoleHolder>
{
    [SerializeField]
    private DevConsole _console;

    public event Action<bool> Displayed
    {
        add
        {
            _console.Displayed += value;
        }
        remove
        {
            _console.Displayed -= value;
        }
    }

    public bool Visible { get { return _console.Visible; } set { _console.Visible = value; } }

    protected override void Awake()
    {
        if(_IsValid)
        {
            _console.Init();   
        }
    }

    public void AppendText(string text)
    {
        _console.AppendText(text);
    }
}
