/*
 * Hooks Outlook's new-inspector event once startup is complete, and builds the add-in's File menu
 * entries and its own toolbar. OnStartupComplete_Outlook reads the Inspectors collection through
 * ReadProperty and subscribes inspectors_NewInspector. SetupCommandBars wires the browse, add and
 * check-in handlers to both the menu and the toolbar controls. The collection and all the
 * delegates are kept in fields, so they stay referenced for as long as the object lives.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace FOC
{
    public partial class Connect
    {
        private void OnStartupComplete_Outlook()
        {
            // The collection goes into a field rather than a local, so the event source the
            // handler is attached to stays reachable.
            this.inspectors = (Inspectors)ReadProperty(this.application, "Inspectors");
            this.handlerNewInspector = new InspectorsEvents_NewInspectorEventHandler(inspectors_NewInspector);
            this.inspectors.NewInspector += this.handlerNewInspector;
        }

        /// <summary>
        /// Adds the TelneTia items to the File menu and the TelneTia toolbar, under the captions
        /// SetCommandBarsItemsEnabled looks up. Each control has its own tag, because Office raises
        /// Click on every control that shares one.
        /// </summary>
        private void SetupCommandBars(CommandBars commandBars)
        {
            // Each handler is created once and reused below, so a menu button and its matching
            // toolbar button run the same delegate instance.
            this.handlerBrowse = new _CommandBarButtonEvents_ClickEventHandler(Browse_Click);
            this.handlerAdd = new _CommandBarButtonEvents_ClickEventHandler(Add_Click);
            this.handlerCheckIn = new _CommandBarButtonEvents_ClickEventHandler(CheckIn_Click);

            // FindMenuBar can return null; in that case no menu entries are made and only the
            // toolbar is built.
            CommandBar menuBar = FindMenuBar(commandBars);
            if (menuBar != null)
            {
                // This cast requires the menu bar's "File" control to be a popup, and it throws
                // otherwise.
                CommandBarPopup fileMenu = (CommandBarPopup)menuBar.Controls["File"];
                CommandBarButton menuBrowseButton = (CommandBarButton)CommandBarHelper.CreateMenuControl(fileMenu, MsoControlType.msoControlButton, "TelneTia.Menu.Browse", 1, "Browse TelneTia");
                menuBrowseButton.Click += this.handlerBrowse;
                // The Send popup is a submenu of File, and it holds the Add and Check In buttons
                // created next.
                CommandBarPopup submitMenu = (CommandBarPopup)CommandBarHelper.CreateMenuControl(fileMenu, MsoControlType.msoControlPopup, "TelneTia.Menu.Send", 2, "Send to TelneTia");
                CommandBarButton menuAddButton = (CommandBarButton)CommandBarHelper.CreateMenuControl(submitMenu, MsoControlType.msoControlButton, "TelneTia.Menu.Add", 1, "Add Document");
                menuAddButton.Click += this.handlerAdd;
                CommandBarButton menuCheckInButton = (CommandBarButton)CommandBarHelper.CreateMenuControl(submitMenu, MsoControlType.msoControlButton, "TelneTia.Menu.CheckIn", 2, "Check In Document");
                menuCheckInButton.Click += this.handlerCheckIn;
            }

            // The button art would be set here with CommandBarHelper.LoadButtonImage; the tree has none.
            CommandBar toolBar = CommandBarHelper.CreateToolbar(commandBars, "TelneTia");
            // The toolbar tags lack the ".Menu" segment of the menu tags, so every tag stays
            // unique and a click fires only its own handler.
            CommandBarHelper.CreateToolbarButton(toolBar, "TelneTia.Browse", 1, "Browse TelneTia").Click += this.handlerBrowse;
            CommandBarHelper.CreateToolbarButton(toolBar, "TelneTia.Add", 2, "Add to TelneTia").Click += this.handlerAdd;
            CommandBarHelper.CreateToolbarButton(toolBar, "TelneTia.CheckIn", 3, "Check-In to TelneTia").Click += this.handlerCheckIn;
        }
    }
}
