<%@ WebService Class="TelneTiaServer.LibraryStructureManager, TelneTiaServer" %>
