/*
 * Serves as a draggable modal dialog base that binds to a game instance and a settings manager
 * through property setters. Each setter detaches the previous object before attaching the new one,
 * calling virtual hook or load methods that subclasses override. A Disconnected status from the
 * connection is forwarded to OnDisconnected, and closing the form clears the game instance.
 */
using Common.Settings;
using Common.WinForms;
using CrossfireCore.ServerInterface;
using System.ComponentModel;
using System.Security.Policy;
using System.Windows.Forms;

namespace Crossfire.GameDialog {
public partial class GameDialogBase : ModalForm {
  private GameInstance _gameInstance = null;

  public GameDialogBase() {
    InitializeComponent();

    this.EnableMoveFormOnMouseDown();
  }

  protected override CreateParams CreateParams {
    get {
      var cp = base.CreateParams;
      cp.ClassStyle |= 0x20000; // Enables drop shadows on Window borders
      return cp;
    }
  }

  protected override void OnFormClosed(FormClosedEventArgs e) {
    base.OnFormClosed(e);

    // Clearing the property runs its setter, which removes the status handler and calls
    // UnhookGameInstance, so a closed dialog stops receiving connection events.
    gameInstance = null;
  }

  [Browsable(false)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public GameInstance gameInstance {
    get { return _gameInstance; }
    set {
      // Assigning the same instance again returns early, so handlers are never attached twice.
      if (object.ReferenceEquals(_gameInstance, value)) { return; }
      if (_gameInstance != null) {
        _gameInstance.Connection.OnStatusChanged -= Connection_OnStatusChanged;
        UnhookGameInstance(_gameInstance);
      }
      _gameInstance = value;
      if (_gameInstance != null) {
        _gameInstance.Connection.OnStatusChanged += Connection_OnStatusChanged;
        HookGameInstance(_gameInstance);
      }
    }
  }

  SettingsManager _settingsManager = null;
  [Browsable(false)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public SettingsManager settingsManager {
    set {
      // The old manager gets UnloadSettings before the new one gets LoadSettings.
      if (object.ReferenceEquals(_settingsManager, value)) { return; }
      if (_settingsManager != null) {
        UnloadSettings(_settingsManager);
      }
      _settingsManager = value;
      if (_settingsManager != null) {
        LoadSettings(_settingsManager);
      }
    }
    get { return _settingsManager; }
  }

  private void Connection_OnStatusChanged(object sender, ConnectionStatusEventArgs e) {
    // Only the Disconnected status reaches subclasses, and every other status is ignored.
    if (e.Status == ConnectionStatuses.Disconnected) { OnDisconnected(); }
  }

  protected virtual void HookGameInstance(GameInstance gameInstance) { }
  protected virtual void UnhookGameInstance(GameInstance gameInstance) { }

  protected virtual void LoadSettings(SettingsManager settingsManager) { }
  protected virtual void UnloadSettings(SettingsManager settingsManager) { }

  protected virtual void OnDisconnected() { }
}
}
