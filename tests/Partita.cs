using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using ixvator;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

// Un Game1 vero, creato come lo crea Program, guidato un frame alla volta sotto Xvfb.
sealed class Partita : IDisposable
{
    const BindingFlags Tutti = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly MethodInfo impostaTasti = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.Static | BindingFlags.NonPublic);

    public readonly Game1 game = new Game1();

    public Partita()
    {
        // a passo variabile ogni RunOneFrame fa un solo Update e un solo Draw
        game.IsFixedTimeStep = false;
        Tieni();
        game.RunOneFrame();
    }

    public void Frame(int n = 1)
    {
        for (int i = 0; i < n; i++) game.RunOneFrame();
    }

    // i tasti che Keyboard.GetState() darà da ora in poi
    public void Tieni(params Keys[] tasti)
    {
        impostaTasti.Invoke(null, new object[] { new List<Keys>(tasti) });
    }

    // un frame col tasto premuto, uno rilasciato
    public void Premi(Keys tasto)
    {
        Tieni(tasto);
        Frame();
        Tieni();
        Frame();
    }

    // preme o rilascia il tasto sinistro del mouse nel server X e fa leggere l'evento a SDL
    public void Mouse_sinistro(bool giu)
    {
        Process.Start("xdotool", giu ? "mousedown 1" : "mouseup 1").WaitForExit();
        object piattaforma = typeof(Game).GetField("Platform", Tutti).GetValue(game);
        piattaforma.GetType().GetMethod("SdlRunLoop", Tutti).Invoke(piattaforma, null);
    }

    public T Campo<T>(string nome)
    {
        return (T)typeof(Game1).GetField(nome, Tutti).GetValue(game);
    }

    public Nemico[] nemici { get { return Campo<Nemico[]>("nemici"); } }
    public Oggetto shut { get { return Campo<Oggetto>("shut"); } }
    public Nemico pacman { get { return Campo<Nemico>("pacman"); } }

    // i pixel dell'ultimo frame disegnato
    public Color[] Pixel(Rectangle zona)
    {
        Color[] dati = new Color[zona.Width * zona.Height];
        game.GraphicsDevice.GetBackBufferData(zona, dati, 0, dati.Length);
        return dati;
    }

    public void Dispose()
    {
        Tieni();
        game.Dispose();
    }
}
