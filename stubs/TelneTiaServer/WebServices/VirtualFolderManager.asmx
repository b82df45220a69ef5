<%@ WebService Class="TelneTiaServer.VirtualFolderManager, TelneTiaServer" %>
