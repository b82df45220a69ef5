<%@ WebService Class="TelneTiaServer.WindowsLogin, TelneTiaServer" %>
