<%@ WebService Class="TelneTiaServer.DocumentFinder, TelneTiaServer" %>
