global using Logger = Obsatia.SDK.Logger;
global using VRC.Localization;
