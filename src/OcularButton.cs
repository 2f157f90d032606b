/*
 * One Ocularity button: its title, its place in the menu and what a press runs.
 */
using System;

public class OcularButton
{
    public string title;
    public int order;
    public Action onClick;
}
