// Namespaces that the first commit's files import and that hold nothing this game uses.
namespace UILib.Export { }
namespace Client.UI.ModuleSystem.UI { }
namespace Client.UI.Sound { }
namespace Client.UI.Effect { }
namespace Client.UI.AN { }
namespace UnityPlugin { }
namespace norroliaClient.Network { }
namespace norroliaClient.GameWizard { }
namespace Client.Logic.Sound { }
namespace Client.Logic.Global { }
namespace UnityAssetEx.Export { }
