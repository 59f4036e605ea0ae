// Link (the bridge to the league) is used by name all over the app.
global using HLMCore;
