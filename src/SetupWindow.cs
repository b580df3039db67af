/*
 * A one-dialog installer: the button awaits Program.Install, whose progress text is posted to the
 * status label. The running flag blocks closing during installation, and the button caption
 * records the outcome.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace FendaTro.Setup;

sealed class SetupWindow : Form
{
    bool running;
    readonly Label status = new()
    {
        AutoSize = false,
        Location = new(30, 120), Size = new(500, 90),
        Text = "Make this computer available to your FendaTro host. Registration is automatic."
    };
    readonly Button install = new() { Text = "Install", Location = new(30, 230), Size = new(130, 42) };

    public SetupWindow()
    {
        Text = "FendaTro Client";
        if (ClientPackage.Bundled(Assembly.GetExecutingAssembly()))
        {
            Text = "FendaTro Client — Offline installer";
            status.Text = "All installation files are included. Click Install to register this computer with your FendaTro host.";
        }
        ClientSize = new(560, 310);
        StartPosition = FormStartPosition.CenterScreen;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        Font = new("Segoe UI", 11F);
        Controls.Add(new Label { Text = "FendaTro Client", Location = new(30, 30), AutoSize = true, Font = new("Segoe UI", 24F, FontStyle.Bold) });
        Controls.Add(status);
        Controls.Add(install);
        install.Click += Install;
        FormClosing += (_, e) => { if (running) e.Cancel = true; };
    }

    async void Install(object? sender, EventArgs e)
    {
        // The caption is the only record of success, so a click after completion closes the
        // window; the retry caption falls through and installs again.
        if (install.Text == "Close")
        {
            Close();
            return;
        }
        running = true;
        install.Enabled = false;
        try
        {
            // Progress goes through BeginInvoke so it reaches the label on the UI thread, and is
            // dropped while no window handle exists.
            await Program.Install(text => { if (IsHandleCreated) BeginInvoke(() => status.Text = text); });
            install.Text = "Close";
        }
        catch (Exception ex)
        {
            Program.Log(ex.ToString());
            status.Text = ex.Message;
            install.Text = "Retry installation";
        }
        finally
        {
            // Reset in finally so a failed install still re-enables the button and allows closing.
            running = false;
            install.Enabled = true;
        }
    }
}
