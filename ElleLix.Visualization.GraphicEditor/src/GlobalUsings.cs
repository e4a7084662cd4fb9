// The animation editor and the editor's UI components use each other's classes by their simple names.
global using ElleLix.Visualization.AnimationEditor;
global using ElleLix.Visualization.GraphicEditor.UIComponents;
