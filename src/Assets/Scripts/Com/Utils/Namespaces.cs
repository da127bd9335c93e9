namespace Com.ExtensionMethods { }
namespace Com.Game.Module.Metrica.Level1 { }
namespace Com.Game.Module.Ui.Popup { }
namespace Com.Game.Utils { }
namespace Com.Json { }
namespace Common.States { }
namespace UnityEngine.Assertions { }
